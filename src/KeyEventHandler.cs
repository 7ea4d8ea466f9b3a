/*
 * Polls keyboard keys whenever CheckKeyEvent is called and forwards each press or hold to the
 * abstract OnKeyPress and OnKeyHold of the subclass. One static KeyHandler is shared by every
 * KeyEventHandler, and the public CheckKeyEvent rebinds its parent to the calling instance before
 * polling, so callbacks go to whichever handler polled last. SetControllerMode builds the
 * logical-key-to-KeyCode map from InputManager's pad config and selects the mode. The mode stays 0
 * until SetControllerMode runs, and mode 0 reports nothing. Mode 1 reports every event as
 * controller 1, and mode 2 may also report controller 2.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public abstract class KeyEventHandler : MonoBehaviour
{
    protected class KeyHandler
    {
        /// <summary>
        /// Polling order for CheckKeyEvent; each entry gets at most one callback per poll. Every
        /// key listed here has an entry in m_mapWindowBtns, so adding a key here also needs a map
        /// entry, or the lookup throws KeyNotFoundException.
        /// </summary>
        KEYS[] m_keys = new KEYS[]
        {
            KEYS.A, KEYS.B, KEYS.X, KEYS.Y, KEYS.LEFT, KEYS.RIGHT, KEYS.UP, KEYS.DOWN, KEYS.L, KEYS.R,
            KEYS.ALT_LEFT, KEYS.ALT_RIGHT, KEYS.ALT_UP, KEYS.ALT_DOWN, KEYS.ALT_A, KEYS.ALT_B			
		};

        private KeyEventHandler m_parent = null;
        private Dictionary<KEYS, KeyCode> m_mapWindowBtns;
        /// <summary>
        /// Two slots indexed by controller; only slot 0 is built, in mode 1, where each direction
        /// maps to three BTN values (the button plus the left and right pad directions).
        /// </summary>
        private Dictionary<KEYS, BTN[]>[] m_mapSwitchBtns = new Dictionary<KEYS, BTN[]>[2];

        /// <summary>
        /// 0 until SetControllerMode runs; CheckKeyEvent only reports in modes 1 and 2.
        /// </summary>
        private int m_nControllerMode = 0;

        public void SetParent(KeyEventHandler parent)
        {
            m_parent = parent;
        }

        public KeyEventHandler GetParent()
        {
            return m_parent;
        }

        public void SetControllerMode(int mode)
        {
            m_nControllerMode = mode;

            // Only mode 1 rebuilds slot 0; mode 2 leaves both slots as they were.
            if (m_nControllerMode == 1)
            {
                // m_mapSwitchBtns
                m_mapSwitchBtns[0] = new Dictionary<KEYS, BTN[]>();
                m_mapSwitchBtns[0].Add(KEYS.A, new BTN[] { BTN.A });
                m_mapSwitchBtns[0].Add(KEYS.B, new BTN[] { BTN.B });
                m_mapSwitchBtns[0].Add(KEYS.X, new BTN[] { BTN.X });
                m_mapSwitchBtns[0].Add(KEYS.Y, new BTN[] { BTN.Y });
                m_mapSwitchBtns[0].Add(KEYS.UP, new BTN[] { BTN.UP, BTN.PD_L_UP, BTN.PD_R_UP });
                m_mapSwitchBtns[0].Add(KEYS.DOWN, new BTN[] { BTN.DOWN, BTN.PD_L_DOWN, BTN.PD_R_DOWN });
                m_mapSwitchBtns[0].Add(KEYS.LEFT, new BTN[] { BTN.LEFT, BTN.PD_L_LEFT, BTN.PD_R_LEFT });
                m_mapSwitchBtns[0].Add(KEYS.RIGHT, new BTN[] { BTN.RIGHT, BTN.PD_L_RIGHT, BTN.PD_R_RIGHT });
                m_mapSwitchBtns[0].Add(KEYS.L, new BTN[] { BTN.L });
                m_mapSwitchBtns[0].Add(KEYS.R, new BTN[] { BTN.R});
                
            }

            // m_mapWindowBtns
            m_mapWindowBtns = new Dictionary<KEYS, KeyCode>();
            m_mapWindowBtns.Add(KEYS.A, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.A_Up]);
            m_mapWindowBtns.Add(KEYS.ALT_A, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.A_Up1]);
            m_mapWindowBtns.Add(KEYS.ALT_B, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.B_Down1]);
            m_mapWindowBtns.Add(KEYS.ALT_UP, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Up_Up1]);
            m_mapWindowBtns.Add(KEYS.ALT_DOWN, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Down_Up1]);
            m_mapWindowBtns.Add(KEYS.ALT_LEFT, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Left_Up1]);
            m_mapWindowBtns.Add(KEYS.ALT_RIGHT, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Right_Up1]);

            m_mapWindowBtns.Add(KEYS.B, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.B_Down]);
            m_mapWindowBtns.Add(KEYS.X, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.X_Left]);
            m_mapWindowBtns.Add(KEYS.Y, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Y_Right]);
            m_mapWindowBtns.Add(KEYS.UP, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Up_Up]);
            m_mapWindowBtns.Add(KEYS.DOWN, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Down_Up]);
            m_mapWindowBtns.Add(KEYS.LEFT, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Left_Up]);
            m_mapWindowBtns.Add(KEYS.RIGHT, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.Right_Up]);
            m_mapWindowBtns.Add(KEYS.L, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.L_Up]);
            m_mapWindowBtns.Add(KEYS.R, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.R_Up]);
        }

        /// <summary>
        /// Within one key the checks run press first and then hold, and continue skips the rest.
        /// Input.GetKey is also true in the frame GetKeyDown fires, so that frame reports only
        /// OnKeyPress. Example: A goes down gives OnKeyPress(A, 1), and each later frame it stays
        /// down gives OnKeyHold(A, 1).
        /// </summary>
        public void CheckKeyEvent()
        {
            for (int i = 0; i < m_keys.Length; i++)
            {
                // Without a parent the loop exits before checking any key, so nothing is reported.
                if (m_parent == null)
                {
                    break;
                }

                if (m_nControllerMode == 1)
                {
                    if (IsKeyPressed(m_keys[i], 1))
                    {
                        m_parent.OnKeyPress(m_keys[i], 1);
                        continue;
                    }

                    if (IsKeyHold(m_keys[i], 1))
                    {
                        m_parent.OnKeyHold(m_keys[i], 1);
                        continue;
                    }
                }
                else if (m_nControllerMode == 2)
                {
                    if (IsKeyPressed(m_keys[i], 1))
                    {
                        m_parent.OnKeyPress(m_keys[i], 1);
                        continue;
                    }

                    if (IsKeyHold(m_keys[i], 1))
                    {
                        m_parent.OnKeyHold(m_keys[i], 1);
                        continue;
                    }

                    // Controller 2 is reported only when neither check for controller 1 matched
                    // this key.
                    if (IsKeyPressed(m_keys[i], 2))
                    {
                        m_parent.OnKeyPress(m_keys[i], 2);
                        continue;
                    }

                    if (IsKeyHold(m_keys[i], 2))
                    {
                        m_parent.OnKeyHold(m_keys[i], 2);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// True only in the frame the mapped KeyCode goes down. The result depends only on the
        /// KeyCode mapped from key.
        /// </summary>
        private bool IsKeyPressed(KEYS key, int nControllerID)
        {
            if (UnityEngine.Input.GetKeyDown(m_mapWindowBtns[key])) return true;
            return false;
        }

        /// <summary>
        /// True in every frame the mapped KeyCode is down, including the first.
        /// </summary>
        private bool IsKeyHold(KEYS key, int nControllerID)
        {
            if (UnityEngine.Input.GetKey(m_mapWindowBtns[key])) return true;
            return false;
        }

    };

    public abstract void OnKeyPress(KEYS key, int nController);
    public abstract void OnKeyHold(KEYS key, int nController);

    /// <summary>
    /// Returns false in every case.
    /// </summary>
    protected bool IsExistLeftRightKeyPad()
    {
        return false;
    }

    /// <summary>
    /// Static, so the mode and map set through any subclass apply to all of them, and the object
    /// outlives any single MonoBehaviour.
    /// </summary>
    static KeyHandler m_handler = new KeyHandler();
   

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetControllerMode(int mode)
    {
        m_handler.SetControllerMode(mode);
    }

    public void CheckKeyEvent()
    {
        // Rebinding first makes this instance's overrides receive the events from this poll.
        m_handler.SetParent(this);
        m_handler.CheckKeyEvent();
    }

    public void OnKeyDown(KEYS key, int nController)
    {

    }

    public void OnKeyUp(KEYS key, int nController)
    {

    }
}
