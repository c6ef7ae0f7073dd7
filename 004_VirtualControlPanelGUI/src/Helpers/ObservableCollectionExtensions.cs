using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VirtualControlPanel.GUI;

/// <summary>
/// AddRange for the bound collections the view models fill in one go (tabs, chart selections,
/// search words, script errors).
/// </summary>
internal static class ObservableCollectionExtensions
{
    public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
    {
        foreach (T item in items)
        {
            collection.Add(item);
        }
    }
}
