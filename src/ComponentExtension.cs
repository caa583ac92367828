/*
 * Adds HasComponent<T>, which is true when the component's object carries a T.
 */
using UnityEngine;

public static class ComponentExtension
{
    /// <summary>
    /// 物体上是否有T组件
    /// </summary>
    public static bool HasComponent<T>(this Component component) where T : Component
    {
        return component.GetComponent<T>() != null;
    }
}
