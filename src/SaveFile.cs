/*
 * Serializable root of the save, which SaveSystem loads and writes as one object; a new save
 * starts with empty lists, zero currency and car id 0.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveFile
{
    public List<int> CompletedMissions { get; set; } = new List<int>();
    public List<int> WheelsFound { get; set; } = new List<int>();
    public List<CarSettings> CarSettings { get; set; } = new List<CarSettings>();
    public int CurrentCarId { get; set; }
    public int PrimaryCurrency { get; set; }
}
