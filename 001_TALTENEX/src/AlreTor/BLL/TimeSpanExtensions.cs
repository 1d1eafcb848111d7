using System;

namespace AlreTor.BLL
{
	/// <summary>
	/// Classe d'extension sur les objets TimeSpan
	/// Fournit des méthodes utilitaires liées à l'affichage horaire et aux temps
	/// </summary>
	/// <remarks>Déclare les méthodes en static <br/>
	/// un Linq comme</remarks>
	public static class TimeSpanExtensions
	{
		/// <summary>
		/// Retourne une représentation HH:MM du temps converti
		/// </summary>
		/// <param name="ts">représentation temporelle (par exemple une date heure, un timespan)</param>
		public static string ToHHMMDisplay(this TimeSpan ts)
		{
			// The hh field is hours within a day, so 1 day 2 h 5 min shows as 02:05; negative
			// spans lose their sign with this format.
			return ts.ToString(@"hh\:mm");
		}

		/// <summary>
		/// Retourne une représentation HH:MM du temps converti
		/// </summary>
		/// <param name="ts">représentation temporelle (par exemple une date heure, un timespan)</param>
		/// <param name="includeSeconds">si true, retourne une représentation HH:MM:SS du temps</param>
		public static string ToHHMMDisplay(this TimeSpan ts, bool includeSeconds)
		{
			// Shares the hh rollover rule, e.g. 26 h 3 min 4 s gives 02:03:04.
			return includeSeconds ? ts.ToString(@"hh\:mm\:ss") : ts.ToHHMMDisplay();
		}

		/// <summary>
		/// Retourne prefix + une représentation HH:MM du temps converti
		/// </summary>
		/// <param name="ts">représentation temporelle (par exemple une date heure, un timespan)</param>
		/// <param name="prefix">préfixe du temps</param>
		/// <returns></returns>
		public static string ToHHMMDisplay(this TimeSpan ts, string prefix)
		{
			// A null prefix concatenates as nothing, so only the time is returned.
			return prefix + ts.ToHHMMDisplay();
		}

		/// <summary>
		/// converit un timespan en Date Heure
		/// </summary>
		/// <param name="ts">timespan à convertir</param>
		/// <returns>date heure</returns>
		public static DateTime ToDateTime(this TimeSpan ts)
		{
			// Ticks count from 1 January of year 1, so 1 h 30 min becomes 01:30 on that date; a
			// negative span makes the DateTime constructor throw.
			return new DateTime(ts.Ticks);
		}
	}
}
