using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 界面基类: InitOnce 在界面创建后调用一次, 其余由 ContextManager 压栈出栈时调用
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        public virtual void InitOnce()
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
        }

        public virtual void OnExit(BaseContext context)
        {
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}
