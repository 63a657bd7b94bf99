/*
 * Declares an awaitable message dialog that returns which MahApps Metro dialog button was chosen,
 * showing only an affirmative button by default.
 */
using System.Threading.Tasks;
using MahApps.Metro.Controls.Dialogs;


namespace Welvirel.Eaf.Core.Infrastructure.Interfaces
{
    public interface IMetroMessageDisplayService
    {
        Task<MessageDialogResult> ShowMessageAsnyc(string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative,
            MetroDialogSettings settings = null);
    }
}
