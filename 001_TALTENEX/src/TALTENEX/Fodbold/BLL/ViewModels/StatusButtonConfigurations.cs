/*
 * Holds up to two signup status button configurations and sorts them into a positive button
 * (status button id above 1) and a negative button (id exactly 1), checking Button1 before Button2
 * each time.
 */
using System;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class StatusButtonConfigurations
{
    public StatusButtonConfigurations.Configuration? Button1 { get; set; }
    public StatusButtonConfigurations.Configuration? Button2 { get; set; }
    /// <summary>
    /// Orders positive before negative and drops nulls, so two positive buttons yield a one-element
    /// array holding only Button1.
    /// </summary>
    public Configuration[] ArrangedConfigurations => new[] { PositiveButton, NegativeButton }.Where(x => x != null).ToArray() ?? [];

    public StatusButtonConfigurations.Configuration? PositiveButton
    {
        get
        {
            // If both ids exceed 1, Button1 wins; a null button or an id of 0 or below counts as
            // neither positive nor negative.
            return Button1?.TeamActivityPersonButton.SignupStatusButtonId > 1 ? Button1 :
                Button2?.TeamActivityPersonButton.SignupStatusButtonId > 1 ? Button2 : null;
        }
    }

    public bool HasPositiveButton => PositiveButton != null;

    public StatusButtonConfigurations.Configuration? NegativeButton
    {
        get
        {
            return Button1?.TeamActivityPersonButton.SignupStatusButtonId == 1 ? Button1 :
                Button2?.TeamActivityPersonButton.SignupStatusButtonId == 1 ? Button2 : null;
        }
    }
    public bool HasNegativeButton => NegativeButton != null;

    public class Configuration
    {
        public DAL.AppService.DTO.HOTeamActivity.TeamActivityPersonButtonModel TeamActivityPersonButton { get; set; }
        public ColorStyle Style { get; set; }
        public bool Hidden { get; set; } = true;
        public float Alpha { get; set; } = 1;
        /// <summary>
        /// Uses the same id-equals-1 rule as NegativeButton.
        /// </summary>
        public bool IsNegative => TeamActivityPersonButton.SignupStatusButtonId == 1;
        public Action OnActivityReloaded { get; set; }
    }

    public enum ColorStyle
    {
        Green,
        Yellow,
        Red,
        Gray
    }
}
