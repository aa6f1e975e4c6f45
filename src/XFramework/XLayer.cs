/*
 * Base for Animator-driven screen layers. EventEnterLayer activates the object, and
 * EventCloseLayer stores the delete flag and sets aimStatus to 1 to start the close animation.
 * OnAnimCloseFinish deactivates the object. Each frame, Update forwards the Escape key to
 * OnPressBack, which does nothing unless overridden.
 */
using ElephantSDK;
using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// UI层基类，继承于monobehaviour
    /// </summary>
    public class XLayer : MonoBehaviour
    {
        /// <summary>
        /// 标志该层会被删除
        /// </summary>
        [HideInInspector]
        public bool _isDeleteLayer = false;

        /// <summary>
        /// Update runs only on active, enabled layers, so hidden layers ignore Escape. Every active
        /// layer sees the same key press.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnPressBack();
            }
        }

        /// <summary>
        /// 初始化size
        /// </summary>
        public virtual void InitSize()
        {

        }

        /// <summary>
        /// 进入该层
        /// </summary>
        public virtual void EventEnterLayer()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 切换为关闭动画状态
        /// </summary>
        public virtual void EventCloseLayer(bool isDelete)
        {
            // The flag is only stored; nothing in this class acts on it.
            _isDeleteLayer = isDelete;
            //切换为关闭状态
            GetComponent<Animator>().SetInteger("aimStatus",1);
        }
        /// <summary>
        /// 动画结束执行函数
        /// </summary>
        public virtual void OnAnimEnterFinish() { }

        /// <summary>
        /// 动画关闭执行函数,动画结束之后将gameobject设置为非激活状态
        /// </summary>
        public virtual void OnAnimCloseFinish()
        {
            // The object is deactivated only when this runs after the close animation, not when
            // EventCloseLayer is called.
            gameObject.SetActive(false);
        }

        public virtual void OnPressBack()
        {

        }
    }
}
