/*
 * A Unity component whose destruction deletes the engine through ShogiDXLib, unless isDestruct is
 * cleared in the Inspector.
 */
using UnityEngine;
using GameExtern;

namespace Game
{
    /// <summary>
    /// 本ファイルに対してステップ実行をすると、エンジンをとデタッチすることができる
    /// </summary>
    public class AttachEngine : MonoBehaviour
    {
        [SerializeField] bool isConstruct = true;
        [SerializeField] bool isDestruct = true;

        // Start is called before the first frame update
        void Start()
        {
            if(isConstruct)
            {

            }
        }

        /// <summary>
        /// Unity calls this when the component or its GameObject is destroyed, such as on scene
        /// unload.
        /// </summary>
        private void OnDestroy()
        {
            if(isDestruct)
            {
                ShogiDXLib.DoDeleteEngine();
            }
            
        }
    }
}
