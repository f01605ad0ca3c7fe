using System.Collections.Generic;
using UnityEngine;

public class MaterialManager : MonoBehaviour
{
    public static MaterialManager instance;
    public List<Material> materialList = new List<Material>();

    void Awake()
    {
        instance = this;
    }
}
