/*
 * Chooses the name to show for a match event. It uses the own player's full name when a Player
 * with a first or last name exists; otherwise it uses the opponent player's name and sets
 * isOpponent to true; otherwise it returns null. Any exception is written to the console and also
 * yields null.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Extensions
{
    public static class NTeamMatchEventDTOExtensions
    {
        /// <summary>
        /// Returns the players' title as used in match reports
        /// </summary>
        /// <param name="isOpponent">Whether the scorer is opponent</param>
        public static string PlayerFullName(this NTeamMatchEventDTO x, out bool isOpponent)
        {
            // Set before the try so the out parameter has a value on every path, including the
            // catch.
            isOpponent = false;
            try
            {
                var isPlayer = x.Player != null;

                if (isPlayer)
                {
                    // A Player with neither a first nor a last name is treated as absent, so the
                    // opponent name is tried next.
                    if (!x.Player.FirstName.HasVisibleCharacters() && !x.Player.LastName.HasVisibleCharacters())
                    {
                        isPlayer = false;
                    }
                }

                if (isPlayer)
                {
                    return x.Player.FullName();
                }

                if (x.OpponentPlayerName.HasVisibleCharacters())
                {
                    isOpponent = true;
                    return x.OpponentPlayerName;
                }
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
