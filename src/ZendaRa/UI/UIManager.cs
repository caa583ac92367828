using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 每种界面一个实例, 第一次用到时在 Canvas 下创建; 自己销毁了的界面下次重新创建
    /// </summary>
    public class UIManager
    {
        private Transform canvas;
        private Dictionary<string, BaseView> views = new Dictionary<string, BaseView>();

        public void Init()
        {
            GameObject go = GameObject.Find("Canvas");
            if (go == null)
            {
                go = new GameObject("Canvas");
            }
            canvas = go.transform;
        }

        public UIType GetUIType(string name)
        {
            return new UIType("View/" + name);
        }

        public BaseView GetSingleView(UIType uiType)
        {
            BaseView view;
            if (!views.TryGetValue(uiType.Name, out view) || view == null)
            {
                GameObject go = (GameObject)Object.Instantiate(Resources.Load(uiType.Path), canvas);
                go.name = uiType.Name;
                view = go.GetComponent<BaseView>();
                views[uiType.Name] = view;
                view.InitOnce();
            }
            return view;
        }
    }
}
