using System.ComponentModel;

namespace Daldevel.RemoteDesktopManager.Business;

/// <summary>
/// The binding list that choice lists such as the countries are built into.
/// </summary>
public class SortableBindingList<T> : BindingList<T>
{
}
