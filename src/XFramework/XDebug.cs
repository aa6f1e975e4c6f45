/*
 * Holds two debug switches. Awake runs CheckDebug only when the Services singleton is active.
 * CheckDebug clears both switches when DEBUG_EXE is off, and adds one global FPS counter through
 * Services if isShowFPS is on and none exists yet.
 */
using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// 调试开关
    /// </summary>
    public class XDebug : XMonoSingleton<XDebug>
    {
        public bool DEBUG_EXE;
        public bool isShowFPS;

        void Awake()
        {
            if (XMonoSingleton<Services>.isActive)
            {
                CheckDebug();
            }
        }

        public virtual void CheckDebug()
        {
            if (!DEBUG_EXE)
            {
                // Clearing both flags here comes before the FPS check, so isShowFPS has no effect
                // unless DEBUG_EXE is also set.
                SetDebugOff();
            }
            if (isShowFPS && FindObjectOfType<FPS>() == null)
            {
                // FindObjectOfType stops a second FPS counter from being added when CheckDebug
                // runs again.
                XMonoSingleton<Services>.Instance.AddGlobalMgr<FPS>();
            }
        }

        protected virtual void SetDebugOff()
        {
            DEBUG_EXE = false;
            isShowFPS = false;
        }
    }
}
