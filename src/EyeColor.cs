/*
 * Swaps the eye renderer's material for the one listed against a requested colour.
 */
using Camelot.Actions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EyeColor : MonoBehaviour
{
    [System.Serializable] 
    public class EyeObject
    {
        public SetEyeColor.EyeColors color;
        public Material material;
    }
    [SerializeField] private Renderer eyeRenderer;
    [SerializeField] private List<EyeObject> eyeMaterials = new List<EyeObject>();
    public void Set(SetEyeColor.EyeColors color)
    {
        // Single throws unless exactly one entry has that colour, so each colour must be listed
        // once.
        eyeRenderer.material = eyeMaterials.Single(z => z.color.Equals(color)).material;
    }
}
