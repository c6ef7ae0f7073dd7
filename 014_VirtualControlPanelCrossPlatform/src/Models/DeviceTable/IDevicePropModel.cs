/*
 * Describes one device row in a device table. It carries identity data (IDN, address, number,
 * interface, series type and language), connection and multi-model flags, and settable commands
 * and a callback for UI actions.
 */
using System;
using System.Windows.Input;
using VirtualControlPanel.Products.Enums;
using VirtualControlPanel.Products.Interfaces;

namespace VirtualControlPanel.CrossPlatform.Models.DeviceTable;

public interface IDevicePropModel
{

    string? IDN { get; set; }

    int Address { get; }

    bool ConnectionState { get; set; }

    bool Add2MultiModel { get; set; }

    bool Add2MultiModelEnable { get; set; }

    int Number { get; set; }

    string Interface { get; }

    string SeriesType { get; }

    string Language { get; }

    GroupInfo Info { get; }

    IDeviceProp DeviceProperties { get; }

    /// <summary>
    /// These setters let ICommand instances from System.Windows.Input be assigned from outside
    /// rather than fixed by the implementer.
    /// </summary>
    ICommand ChangeConnectionStateCommand { get; set; }

    ICommand UpdateMultiModelCommand { get; set; }

    Action MultiModelStateChange { get; set; }

    /// <summary>
    /// Get methods sit beside properties of similar names. SetLanguage takes an ELanguage, while
    /// Language is read back as a string.
    /// </summary>
    string GetInterface();
    string GetLanguage();
    void SetLanguage(ELanguage language);
    string GetSeriesType();
    int GetNumber();
    int GetAddress();
    string? GetIDN();
    bool GetConnectionState();
}
