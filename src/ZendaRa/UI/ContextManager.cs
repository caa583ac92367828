using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// 界面栈. Push: 栈顶 OnPause, 新界面 OnEnter; Pop: 栈顶 OnExit, 下面的 OnResume (OnResume 里可以再 Pop)
    /// </summary>
    public class ContextManager
    {
        private Stack<BaseContext> contextStack = new Stack<BaseContext>();

        public void Init()
        {
            contextStack.Clear();
        }

        public void Push(BaseContext nextContext)
        {
            if (contextStack.Count != 0)
            {
                BaseContext curContext = contextStack.Peek();
                Singleton<UIManager>.Instance.GetSingleView(curContext.ViewType).OnPause(curContext);
            }
            contextStack.Push(nextContext);
            Singleton<UIManager>.Instance.GetSingleView(nextContext.ViewType).OnEnter(nextContext);
        }

        public void Pop()
        {
            if (contextStack.Count != 0)
            {
                BaseContext curContext = contextStack.Pop();
                Singleton<UIManager>.Instance.GetSingleView(curContext.ViewType).OnExit(curContext);
            }
            if (contextStack.Count != 0)
            {
                BaseContext lastContext = contextStack.Peek();
                Singleton<UIManager>.Instance.GetSingleView(lastContext.ViewType).OnResume(lastContext);
            }
        }
    }
}
