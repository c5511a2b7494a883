// A small working replacement for QFramework's UIKit: a panel's prefab (named by prefabName, or else
// by the panel's class name) is loaded through ResLoader and made under a UI root with one holder
// per UILevel; Init gives OnInit the data, then OnOpen and OnShow run. CloseSelf runs OnClose and
// destroys the panel, whose components are cleared (ClearUIComponents) when it goes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QFramework
{
    public interface IUIData { }
    public class UIPanelData : IUIData { }
    public enum UILevel { Common, PopUI }
    public enum PanelOpenType { Single, New }

    public abstract class UIPanel : MonoBehaviour
    {
        protected IUIData mUIData;

        protected virtual void ClearUIComponents() { }
        protected virtual void OnInit(IUIData uiData = null) { }
        protected virtual void OnOpen(IUIData uiData = null) { }
        protected virtual void OnShow() { }
        protected virtual void OnHide() { }
        protected virtual void OnClose() { }

        internal void Open(IUIData data, bool init)
        {
            mUIData = data;
            if (init) OnInit(data);
            OnOpen(data);
            OnShow();
        }

        public void CloseSelf()
        {
            UIManager.Instance.open.Remove(this);
            OnClose();
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            UIManager.Instance.open.Remove(this);
            ClearUIComponents();
        }
    }

    public class PanelSearchKeys
    {
        static readonly Stack<PanelSearchKeys> pool = new Stack<PanelSearchKeys>();
        public PanelOpenType OpenType;
        public UILevel Level;
        public Type PanelType;
        public string AssetBundleName;
        public string GameObjName;
        public IUIData UIData;

        public static PanelSearchKeys Allocate() => pool.Count > 0 ? pool.Pop() : new PanelSearchKeys();

        public void Recycle2Cache()
        {
            OpenType = PanelOpenType.Single;
            Level = UILevel.Common;
            PanelType = null;
            AssetBundleName = GameObjName = null;
            UIData = null;
            pool.Push(this);
        }
    }

    public class UIManager
    {
        public static readonly UIManager Instance = new UIManager();
        internal readonly List<UIPanel> open = new List<UIPanel>();
        readonly ResLoader loader = ResLoader.Allocate();
        Transform root;

        Transform Holder(UILevel level)
        {
            if (!root)
            {
                root = new GameObject("UIRoot", typeof(RectTransform)).transform;
                foreach (UILevel l in Enum.GetValues(typeof(UILevel)))
                    new GameObject(l.ToString(), typeof(RectTransform)).transform.SetParent(root, false);
                open.Clear();
            }
            return root.Find(level.ToString());
        }

        public UIPanel OpenUI(PanelSearchKeys keys) => Open(keys.PanelType, keys.OpenType, keys.Level, keys.UIData, keys.GameObjName);

        internal UIPanel Open(Type panelType, PanelOpenType openType, UILevel level, IUIData data, string prefabName)
        {
            var holder = Holder(level);
            open.RemoveAll(p => !p);
            var panel = openType == PanelOpenType.Single ? open.FirstOrDefault(p => panelType.IsInstanceOfType(p)) : null;
            if (panel != null)
            {
                panel.Open(data, false);
                return panel;
            }
            var name = prefabName ?? panelType.Name;
            var prefab = loader.LoadSync<GameObject>(name);
            var go = Object.Instantiate(prefab, holder, false);
            go.name = name;
            panel = (UIPanel)go.GetComponent(panelType);
            open.Add(panel);
            panel.Open(data, true);
            return panel;
        }
    }

    public static class UIKit
    {
        /// <summary>
        /// The assetBundleName argument is ignored here, so the prefab is looked up only by
        /// prefabName or else the class name, unlike QFramework, which passes it on to find the
        /// bundle that holds the prefab.
        /// </summary>
        public static T OpenPanel<T>(UILevel canvasLevel = UILevel.Common, IUIData uiData = null, string assetBundleName = null, string prefabName = null) where T : UIPanel =>
            (T)UIManager.Instance.Open(typeof(T), PanelOpenType.Single, canvasLevel, uiData, prefabName);

        public static T OpenPanel<T>(IUIData uiData, PanelOpenType openType = PanelOpenType.Single, string assetBundleName = null, string prefabName = null) where T : UIPanel =>
            (T)UIManager.Instance.Open(typeof(T), openType, UILevel.Common, uiData, prefabName);

        /// <summary>The open panel of the type, or null.</summary>
        public static T GetPanel<T>() where T : UIPanel => UIManager.Instance.open.OfType<T>().FirstOrDefault(p => p);
    }
}
