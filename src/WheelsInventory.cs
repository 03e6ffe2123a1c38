/*
 * Global registry of wheel types: the first instance persists across scenes and looks up wheel
 * prefabs by array index or by wheelId, and also sets the shared wheels material's color.
 */
using System.Linq;
using UnityEngine;

public class WheelsInventory : MonoBehaviour
{
    public static WheelsInventory Instance { get; private set; }

    [SerializeField] private Material wheelsMaterial;
    [SerializeField] private WheelBase[] wheels;
        
    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
        }
        else if (Instance != this)
        {
            // Only this component is destroyed, and the first instance goes on serving.
            Destroy(this);
        }
    }

    public GameObject GetWheelsByIndex(int index)
    {
        // Valid indexes run from 0 to GetWheelsCount() - 1.
        return this.wheels[index].prefab;
    }

    public void SetWheelColor(Color color)
    {
        // Changes the shared material, so every renderer using it changes color at once.
        wheelsMaterial.color = color;
    }

    public GameObject GetWheelsById(int wheelsId)
    {
        var wheels = this.wheels.Where(w => w.wheelId == wheelsId).SingleOrDefault();
        if (wheels != null)
        {
            return wheels.prefab;
        }
        return null;
    }

    public int GetWheelsIndex(int wheelsId)
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            if (wheels[i].wheelId == wheelsId)
            {
                return i;
            }
        }
        // An unknown id falls back to index 0, the first entry in the array.
        return 0;
    }

    public WheelBase[] GetWheels()
    {
        return wheels;
    }

    public int GetWheelsCount()
    {
        return wheels.Length;
    }
}
