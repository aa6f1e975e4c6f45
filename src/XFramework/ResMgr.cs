using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// 资源管理: holds the mode being played and the object that Services.AddMgr adds managers to.
    /// </summary>
    public class ResMgr : XSingleton<ResMgr>
    {
        public static GameMode gamemode;

        private GameObject _director;

        protected ResMgr() { }

        public GameObject Director
        {
            get
            {
                if (_director == null)
                {
                    _director = new GameObject("Director");
                }
                return _director;
            }
        }
    }
}
