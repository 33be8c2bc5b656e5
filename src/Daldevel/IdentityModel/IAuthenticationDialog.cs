using System.Windows.Forms;

namespace Daldevel.IdentityModel;

public interface IAuthenticationDialog
{
    /// <summary>
    /// The result tells the caller how the dialog was closed.
    /// </summary>
    DialogResult ShowDialog();
}
