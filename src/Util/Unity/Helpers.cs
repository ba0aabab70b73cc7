/*
 * Thin Unity helpers that activate, deactivate or destroy a GameObject, clear or walk a
 * transform's direct children, attach a click callback to a Button and turn a layer name into a
 * bit mask. None keeps state; each forwards to the engine.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Util.Unity
{
    public static class GameObjectHelper
    {
        public static void Active(this GameObject go)
        {
            go.SetActive(true);
        }

        public static void Deactive(this GameObject go)
        {
            go.SetActive(false);
        }

        public static void Destroy(this GameObject go)
        {
            UnityEngine.Object.Destroy(go);
        }
    }

    public static class TransformHelper
    {
        public static void CleanChildren(Transform t)
        {
            // Runs backwards so each GetChild index stays valid even if a child leaves the list
            // during the loop.
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(t.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Calls the action on each direct child, in order.
        /// </summary>
        public static void TraverseTransform(this Transform t, Action<Transform> action)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                action(t.GetChild(i));
            }
        }
    }

    public static class ButtonHelper
    {
        public static void OnClicked(GameObject go, Action<GameObject> action)
        {
            go.GetComponent<Button>().onClick.AddListener(() => action(go));
        }
    }

    public static class LayerMaskHelper
    {
        /// <summary>
        /// The mask of the named layer, so two can be OR-ed together.
        /// </summary>
        public static int NameToLayer(string name)
        {
            // For layer 8 this gives 256. An unknown name gives -1, and C# uses only the low five
            // bits of the shift count, so the result is int.MinValue, not 0.
            return 1 << LayerMask.NameToLayer(name);
        }
    }
}
