/*
 * Holds one SaveFile in memory for the whole game and writes it with BinaryFormatter to the
 * persistent data path. The first instance becomes Instance, survives scene loads, loads any
 * existing file, and turns each finished drift into currency. Currency changes raise
 * OnCurrencyUpdate with the new total. The file is written only when SaveSettings runs, which
 * AddPrimaryCurrency, FirstTimeCurrency and SaveCarSettings call themselves.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveSystem : MonoBehaviour
{
    public static SaveSystem Instance { get; private set; }

    /// <summary>
    /// Starts as an empty save, so every query works before a file has been loaded or when none
    /// exists.
    /// </summary>
    private SaveFile SaveFileData { get; set; } = new SaveFile();

    /// <summary>
    /// Listeners get the new total, not the change: adding 50 to 100 sends 150.
    /// </summary>
    public delegate void CurrencyUpdate(int newAmount);
    public static event CurrencyUpdate OnCurrencyUpdate; // Define the event

    private const string SAVE_FILE_NAME = "NetworkStatus.dat";

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
            LoadSettings();
            // Only the surviving instance subscribes, and integer division pays half the meters,
            // so 7 meters gives 3 currency.
            DriftCounter.OnDriftStopped += (meters) =>
            {
                AddPrimaryCurrency(meters / 2);
            };
        }
        else
        {
            // Destroy(this) removes only this component and leaves its GameObject in place.
            Destroy(this);
        }
    }

    private void SetDefaults()
    {
        // Deserialized data may hold null lists; a null CompletedMissions resets both lists to
        // empty.
        if (SaveFileData.CompletedMissions == null)
        {
            SaveFileData.CompletedMissions = new List<int>();
            SaveFileData.WheelsFound = new List<int>();
        }
    }

    private void LoadSettings()
    {
        // When no file exists, the empty default save stays in use.
        if (File.Exists(Application.persistentDataPath + "/" + SAVE_FILE_NAME))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(Application.persistentDataPath + "/" + SAVE_FILE_NAME, FileMode.OpenOrCreate))
            {
                SaveFileData = (SaveFile)bf.Deserialize(file);
                SetDefaults();
            }
        }
    }

    public void MarkWheelsAsFound(int wheelsId)
    {
        SaveFileData.WheelsFound.Add(wheelsId);
    }


    public bool IsMissionCompleted(int missionId)
    {
        return SaveFileData.CompletedMissions.Contains(missionId);
    }

    public bool HasEnoughCurrency(int amountToDeduct)
    {
        return SaveFileData.PrimaryCurrency >= amountToDeduct;
    }

    public void SaveSettings()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // FileMode.Create truncates the file, so each save rewrites it whole.
        using (FileStream file = File.Open(Application.persistentDataPath + "/" + SAVE_FILE_NAME, FileMode.Create))
        {
            bf.Serialize(file, SaveFileData);
        }
    }

    public int LoadActiveCarId()
    {
        return SaveFileData.CurrentCarId;
    }

    public int GetPrimaryCurrency()
    {
        return SaveFileData.PrimaryCurrency;
    }
    public void AddPrimaryCurrency(int amount)
    {
        SaveFileData.PrimaryCurrency += amount;
        // The total is written to disk before listeners hear of it.
        SaveSettings();
        OnCurrencyUpdate?.Invoke(SaveFileData.PrimaryCurrency); // Raise the event
    }

    public void FirstTimeCurrency(int amount)
    {
        // Sets the total instead of adding to it, so 100 on a save holding 40 leaves 100.
        SaveFileData.PrimaryCurrency = amount;
        SaveSettings();
        OnCurrencyUpdate?.Invoke(SaveFileData.PrimaryCurrency);
    }

    public void SubtractPrimaryCurrency(int amount)
    {
        // A request larger than the balance is ignored and raises no event: 30 taken from 20
        // leaves 20.
        if (HasEnoughCurrency(amount))
        {
            SaveFileData.PrimaryCurrency -= amount;
            OnCurrencyUpdate?.Invoke(SaveFileData.PrimaryCurrency); // Raise the event
        }
    }

    public Color GetWheelsColor(int carId)
    {
        // A car never saved has the material's own white.
        return SaveFileData.CarSettings.Where(c => c.CarId == carId).SingleOrDefault()?.WheelsColor.GetColor() ?? Color.white;
    }

    public CarSettings LoadCarSettings(int carId)
    {
        // Returns null for a car that has no saved entry.
        return SaveFileData.CarSettings.Where(c => c.CarId == carId).SingleOrDefault();
    }
        

    public void AddCompletedMission(int missionId)
    {
        if (SaveFileData.CompletedMissions == null)
        {
            SaveFileData.CompletedMissions = new List<int>();
        }
            
        SaveFileData.CompletedMissions.Add(missionId);
    }

    public void SaveCarSettings(Car carData)
    {
        SaveFileData.CurrentCarId = carData.carId;
        CarSettings carSettings = new CarSettings
        {
            CarId = carData.carId,
            IsUnlocked = carData.isUnlocked,
            BodyColor = new SerializableColor(carData.bodyMaterial.color),
            WheelsColor = new SerializableColor(carData.wheelsColor),
            WheelsId = carData.wheelsId,
            RideHeight = carData.rideHeight
        };

        // Replacing the entry instead of editing it keeps at most one entry per CarId, which the
        // SingleOrDefault lookups rely on, since SingleOrDefault throws when two entries share an
        // id.
        CarSettings existingCarSettings = SaveFileData.CarSettings
            .Where(c => c.CarId == carData.carId)
            .SingleOrDefault();

        if (existingCarSettings != null)
        {
            SaveFileData.CarSettings.Remove(existingCarSettings);
        }

        SaveFileData.CarSettings.Add(carSettings);

        SaveSettings();

    }
        
    public bool IsCarUnlocked(int carId)
    {
        // A car with no saved entry counts as locked.
        return SaveFileData.CarSettings.Where(c => c.CarId == carId).SingleOrDefault()?.IsUnlocked ?? false;
    }

    public bool AreWheelsUnlocked(int wheelsId)
    {
        return SaveFileData.WheelsFound.Contains(wheelsId);
    }

    public List<CarSettings> GetAllCarSettings()
    {
        // Returns the live list, so any change the caller makes alters the save directly.
        return SaveFileData.CarSettings;
    }

    public void ResetAllCompletedMissions()
    {
        // Only memory is cleared here; the file changes at the next SaveSettings.
        SaveFileData.CompletedMissions = new List<int>();
    }
}
