/*
 * Keeps a stack of panels. Pushing pauses the current top, then creates the panel from Resources
 * UIPanel/<type> under the Canvas or reuses the cached one, enters it and pushes it. Popping exits
 * the top and resumes the panel below. A scene load empties both the cache and the stack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 面板栈: 面板由 UIPanel/类型名 预制体在Canvas下创建一次
/// </summary>
public class UIManager
{
    Transform canvasTransform;
    Dictionary<PanelType, BasePanel> panelDict = new Dictionary<PanelType, BasePanel>();
    Stack<BasePanel> panelStack = new Stack<BasePanel>();

    public UIManager()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    //切换场景后旧面板已销毁
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        panelDict.Clear();
        panelStack.Clear();
    }

    public BasePanel PushPanel(PanelType panelType)
    {
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnPause();
        }
        BasePanel panel = GetPanel<BasePanel>(panelType);
        if (panel == null)
        {
            // A Canvas destroyed by a scene load compares equal to null in Unity, so a new one is
            // made here.
            if (canvasTransform == null)
            {
                canvasTransform = Object.Instantiate(Resources.Load<GameObject>("UIPanel/Canvas")).transform;
                canvasTransform.name = "Canvas";
            }
            // Passing false for worldPositionStays keeps the prefab's local layout under the
            // Canvas.
            panel = Object.Instantiate(Resources.Load<GameObject>("UIPanel/" + panelType), canvasTransform, false).GetComponent<BasePanel>();
            panelDict[panelType] = panel;
        }
        panel.OnEnter();
        panelStack.Push(panel);
        return panel;
    }

    public void PopPanel()
    {
        // Popping an empty stack throws InvalidOperationException from Stack.Pop.
        panelStack.Pop().OnExit();
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnResume();
        }
    }

    public T GetPanel<T>(PanelType panelType) where T : BasePanel
    {
        BasePanel panel;
        panelDict.TryGetValue(panelType, out panel);
        return panel as T;
    }
}
