using System;

namespace Daldevel.IdentityModel;

/// <summary>
/// The browser that shows the sign-in pages; it raises OnNavigating before each address it loads.
/// </summary>
public interface IBrowser
{
    event EventHandler<Uri> OnNavigating;

    void Open(string url);

    void Close();
}
