using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using ReactiveUI;
using System;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class UserInfoMentionViewModel : ViewModelBase
{
    bool isBirthday = false;
    public bool IsBirthday
    {
        get { return isBirthday; }
        set { this.RaiseAndSetIfChanged(ref isBirthday, value); }
    }


    public UserInfoMentionViewModel()
    {
        UpdateUser();
    }

    public void UpdateUser()
    {
        if (!UserAccount.IsLoggedIn())
        {
            IsBirthday = false;
            return;
        }

        long birthDay = UserAccount.GetBirthday();
        if(birthDay > 0)
        {
            // The stored birthday is read as a tick count; only zero or negative values count as
            // "no birthday".
            var bD = new DateTime(birthDay);
            // Only the month and day are compared against today, so the year and time of day in the
            // stored value are ignored.
            IsBirthday = bD.Month == DateTime.Today.Month && bD.Day == DateTime.Today.Day;
        }
        else
            IsBirthday = false;
    }
}
