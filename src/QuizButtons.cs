/*
 * Routes presses on the quiz screen's buttons to the QuizWnd on the same object, passing the
 * pressed object's name on as the command string.
 */
using UnityEngine;

public class QuizButtons : MonoBehaviour {
    private QuizWnd quizWnd;

    void Awake() {
        quizWnd = this.GetComponent<QuizWnd>();
    }

    /// <summary>
    /// Only the five listed names reach OnCommand; a press from an object with any other name is
    /// ignored.
    /// </summary>
    public void PressedButtons(GameObject obj) {
        switch (obj.name) {
            case "btnBack":
                quizWnd.OnCommand("btnBack");
                break;
            case "btnNext":
                quizWnd.OnCommand("btnNext");
                break;
            case "QuizBtn_1":
                quizWnd.OnCommand("QuizBtn_1");
                break;
            case "QuizBtn_2":
                quizWnd.OnCommand("QuizBtn_2");
                break;
            case "QuizBtn_3":
                quizWnd.OnCommand("QuizBtn_3");
                break;
        }
    }
}
