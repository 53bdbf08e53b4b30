/*
 * Gives every renderer under this object the material for the player's current skin, and reapplies
 * it when the object starts, when it is enabled, and whenever PlayerInfo raises skinEvent.
 * Renderers tagged weather, and those using one of four named materials, keep what they have.
 * chooseSkin maps each SkinType to one of the serialized materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skin : MonoBehaviour {

    [SerializeField]
    private Material bint;
    [SerializeField]
    private Material eng;
    [SerializeField]
    private Material swag;
    [SerializeField]
    private Material talib;
    [SerializeField]
    private Material usa;

    private static Dictionary<string, int> ho;

    private void Start()
    {
        OnChangeSkin();
        PlayerInfo.instance.skinEvent += OnChangeSkin;
    }

    /// <summary>
    /// Reapplies the skin on every enable; the first enable runs before Start.
    /// </summary>
    private void OnEnable()
    {
        OnChangeSkin();
    }
    private void OnChangeSkin()
    {
        foreach (Renderer rend in (gameObject.GetComponentsInChildren<Renderer>()))
        {
            // Renderers tagged weather keep their material.
            if (rend.tag == "weather")
                continue;
            
            // Unity adds an " (Instance)" suffix to the name of a per-renderer material copy; the
            // four materials matched here are left unchanged.
            switch (rend.material.name)
            {
                case "amun (Instance)":
                    break;
                case "Stinger (Instance)":
                    break;
                case "chainsaw (Instance)":
                    break;
                case "atlas0 material (Instance)":
                    break;
                default:
                    // Any other material is replaced; a skin type with no case returns null.
                    rend.material = chooseSkin(PlayerInfo.instance.currentSkin);
                    break;
            }
        }
    }
    private Material chooseSkin(SkinType type)
    {
        switch (type)
        {
            case SkinType.eBint:
                return bint;
            case SkinType.eEng:
                return eng;
            case SkinType.eSwag:
                return swag;
            case SkinType.eTalib:
                return talib;
            case SkinType.eStandart:
                return usa;
            default:
                return null;
        }
    }
    private void OnDestroy()
    {
        PlayerInfo.instance.skinEvent -= OnChangeSkin;
    }
}
