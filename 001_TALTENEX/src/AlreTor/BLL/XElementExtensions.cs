using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace AlreTor.BLL
{
	/// <summary>
	/// Méthodes d'extensions sur les XElements 
	/// facilitent l'accès aux données contenues dans un XElement
	/// Renvoie des valeurs par défaut quand l'accès rencontre une erreur (ou si le champs est manquant dans le XML)
	/// </summary>
	public static class XElementExtensions
	{
		#region supprimer les namespaces
		/// <summary>
		/// enleve le contenu des namespaces d'un XElement et de ses descendants
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <returns>XElement sans NameSpaces</returns>
		/// <remarks>preferer StripNamespaces à StripNameSpaces</remarks>
		[Obsolete("Bad grammar - use StripNamespaces instead")]
		public static XElement StripNameSpaces(this XElement xe)
		{
			return xe.StripNamespaces();
		}

		/// <summary>
		/// enleve le contenu des namespaces d'un XElement et de ses descendants
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <returns>XElement sans NameSpaces</returns>
		public static XElement StripNamespaces(this XElement xe)
		{
			// Namespaces are changed in place, so the element passed in is modified and also
			// returned for chaining.
			foreach (var e in xe.DescendantsAndSelf())
			{
				if (e.Name.Namespace != XNamespace.None)
					e.Name = XNamespace.None.GetName(e.Name.LocalName);
				// Attributes are rebuilt only when a namespace declaration or a namespaced
				// attribute exists; xml: attributes such as xml:lang keep their namespace.
				if (e.Attributes().Any(attribute => attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None && attribute.Name.Namespace != XNamespace.Xml))
				{
					// Namespace declarations are dropped, otherwise the old prefixes would be
					// written back on save.
					var notNameSpaces = e.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration);
					var newAtts =
						notNameSpaces.Select(
							attribute =>
							attribute.Name.Namespace != XNamespace.None && attribute.Name.Namespace != XNamespace.Xml
								? new XAttribute(XNamespace.None.GetName(attribute.Name.LocalName), attribute.Value)
								: attribute);
					// ReplaceAttributes enumerates the lazy query before clearing the old
					// attributes, so the source attributes are still readable while copying.
					e.ReplaceAttributes(newAtts);
				}
			}
			return xe;
		}

		/// <summary>
		/// enleve le contenu des namespaces d'un XElement et de ses descendants
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="removeNameUnderscorePrefixes">avec suppression des underscores avant le nom de balise</param>
		/// <returns>XElement sans NameSpaces</returns>
		/// <remarks>preferer StripNamespaces à StripNameSpaces</remarks>
		[Obsolete("Bad grammar - use StripNamespaces instead")]
		public static XElement StripNameSpaces(this XElement xe, bool removeNameUnderscorePrefixes)
		{
			return xe.StripNamespaces(removeNameUnderscorePrefixes);
		}

		/// <summary>
		/// enleve le contenu des namespaces d'un XElement et de ses descendants
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="removeNameUnderscorePrefixes">avec suppression des underscores avant le nom de balise</param>
		/// <returns>XElement sans NameSpaces</returns>
		public static XElement StripNamespaces(this XElement xe, bool removeNameUnderscorePrefixes)
		{
			// Note: if removeNameUnderscorePrefixes is True then the output xml will NOT correctly 
			// deserialize back into the original object type, this is because we are removing the 
			// _Id Xml element prefixes on the properties we know are Foreign Keys.
			foreach (var e in xe.DescendantsAndSelf())
			{
				if (e.Name.Namespace != XNamespace.None)
					e.Name = XNamespace.None.GetName(removeNameUnderscorePrefixes ? e.Name.LocalName.TrimStart('_') : e.Name.LocalName);
				if (e.Attributes().Any(attribute => attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None && attribute.Name.Namespace != XNamespace.Xml))
				{
					var notNameSpaces = e.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration);
					var newAtts =
						notNameSpaces.Select(
							attribute =>
								attribute.Name.Namespace != XNamespace.None && attribute.Name.Namespace != XNamespace.Xml
									? new XAttribute(
										  XNamespace.None.GetName(
											  removeNameUnderscorePrefixes
												  ? attribute.Name.LocalName.TrimStart('_')
												  : attribute.Name.LocalName), attribute.Value)
									: attribute);
					// Attributes that were not namespaced keep their underscores even when the
					// trimming option is on.
					e.ReplaceAttributes(newAtts);
				}
			}
			return xe;
		}
		#endregion

		/// <summary>
		/// Lecture du contenu xml d'une balise on descend d'un niveau vers les balises enfants
		/// la balise sera contenue directement dans l'arbre à un niveau hiérarchique situé immédiatement en dessous
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <returns>true si une balise enfant porte ce nom</returns>
		public static bool Contains(this XElement xe, string name)
		{
			try
			{
				// Only direct children are searched, not deeper descendants.
				return xe.Elements(name).Any();
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Lecture d'un XElement sous forme de chaîne de caractères
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut, si la lecture est impossible</param>
		/// <returns>chaîne de caractères ou valeur par défaut si pb</returns>
		public static string GetString(this XElement xe, string defaultValue = "")
		{
			try
			{
				// A null element yields the default, while an empty element yields an empty
				// string, not the default.
				return xe?.Value.Trim() ?? defaultValue;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en int 
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>entier défini ou valeur par défaut</returns>
		public static int GetInt(this XElement xe, int defaultValue = 0)
		{
			try
			{
				// A null element yields the default; a ToInt failure also falls back to the
				// default through the catch.
				return xe?.Value.ToInt() ?? defaultValue;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un entier nullable d'un XElement 
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>entier nullable défini ou valeur par défaut ou null</returns>
		public static int? GetNullableInt(this XElement xe, int? defaultValue = null)
		{
			try
			{
				if (xe == null)
				{
					return defaultValue;
				}
				// An empty value gives null rather than the default, which is kept only for a
				// missing element or a failed parse.
				return !xe.Value.NullOrEmpty() ? xe.Value.ToInt() : (int?)null;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un XElement sous forme de long
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur longue par défaut, si le parsing est impossible</param>
		/// <returns>long ou valeur par défaut si pb</returns>
		/// <remarks>Attention à la lecture dans le résultat du parsing si le défaut est positionné</remarks>
		public static long GetLong(this XElement xe, long defaultValue = 0)
		{
			try
			{
				// Parsing uses the current culture and rejects empty text, so an empty element
				// returns the default.
				return xe != null ? long.Parse(xe.Value) : defaultValue;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en bool 
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut par défaut false</param>
		/// <param name="acceptInt">optionnel accepte un int comme valeur acceptées pour la valeur null <br/>
		/// ca commence par null => false dans le cas contraire null accepte les valeurs <br/>
		/// [true|True|TRUE|1] => true <br/>
		/// tout autre valeur => false
		/// </param>
		/// <returns>bool</returns>
		public static bool GetBoolean(this XElement xe, bool defaultValue = false, bool acceptInt = false)
		{
			try
			{
				if (xe == null)
				{
					return defaultValue;
				}
				// The value is trimmed before comparison, and only lowercase "true" counts, so
				// "True" gives false.
				var s = xe.GetString();
				if (acceptInt)
				{
					// A failed parse leaves i at 0, so with acceptInt "5" gives true while "0",
					// "-1" and "yes" give false.
					int.TryParse(s, out var i);
					return s == "true" || i > 0;
				}
				// An unrecognised value gives false, never the default; the default is used only
				// for a missing element.
				return s == "true";
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en Nullable bool 
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>Nullable bool</returns>
		public static bool? GetNullableBoolean(this XElement xe, bool? defaultValue = null)
		{
			try
			{
				if (xe == null)
				{
					return defaultValue;
				}
				// Only the exact lowercase text "true" yields true; other non-empty text yields
				// false, and empty text yields null.
				return !xe.Value.NullOrEmpty() ? xe.Value == "true" : (bool?)null;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un XElement en Guid
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <returns>Guid</returns>
		public static Guid GetGuid(this XElement xe)
		{
			try
			{
				// A missing element and an unparsable value both give Guid.Empty.
				return xe != null ? Guid.Parse(xe.Value.ToString()) : Guid.Empty;
			}
			catch (Exception _)
			{
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Lecture d'un XElement eg 35/51/2020 00:00:00
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <returns>DateTime ou date indéfinie si problème </returns>
		public static DateTime GetDateTime(this XElement xe)
		{
			try
			{
				// A missing element yields DateTime.MinValue, while a parse failure goes through
				// ToUndefined.
				return xe != null ? xe.GetString().ToDateTime() : new DateTime();
			}
			catch (Exception _)
			{
				return new DateTime().ToUndefined();
			}
		}

		/// <summary>
		/// Lecture d'un XElement eg 20:10:30 ou 20:10:30.6575731 <br/>
		/// Peut gérer une durée comme attendue par l'xsd
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <returns>TimeSpan</returns>
		public static TimeSpan GetTimeSpan(this XElement xe)
		{
			try
			{
				if (xe == null)
				{
					return new TimeSpan();
				}
				var s = xe.GetString();
				// A leading digit selects the d.hh:mm:ss form, e.g. "20:10:30"; otherwise the XSD
				// duration form such as "PT20H10M" is used; empty text falls into the catch.
				return char.IsDigit(char.Parse(s.FirstChar()))
					? TimeSpan.Parse(s)
					: XmlConvert.ToTimeSpan(s);
			}
			catch (Exception _)
			{
				return new TimeSpan();
			}
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en double, en culture invariante
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>double</returns>
		public static double GetDouble(this XElement xe, double defaultValue = 0)
		{
			// Invariant culture means the decimal separator is a dot: "3.5" parses, "3,5" fails
			// and gives the default.
			return xe != null
					? GetDouble(xe, CultureInfo.InvariantCulture, defaultValue)
					: defaultValue;
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en double, en fonction de la culture en intérêt
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="cultureInfo">CultureInfo à utiliser pour la lecture</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>double</returns>
		public static double GetDouble(this XElement xe, CultureInfo cultureInfo, double defaultValue = 0)
		{
			try
			{
				return xe != null ? double.Parse(xe.Value, cultureInfo) : defaultValue;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en decimal, en culture invariante
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>decimal</returns>
		public static decimal GetDecimal(this XElement xe, decimal defaultValue = 0.0m)
		{
			return xe != null
					? GetDecimal(xe, CultureInfo.InvariantCulture, defaultValue)
					: defaultValue;
		}

		/// <summary>
		/// Lecture d'un XElement sans valeur nulle parsée en decimal, en fonction de la culture en intérêt
		/// </summary>
		/// <param name="xe">XElement</param>
		/// <param name="cultureInfo">CultureInfo à utiliser pour la lecture</param>
		/// <param name="defaultValue">valeur par défaut</param>
		/// <returns>decimal</returns>
		public static decimal GetDecimal(this XElement xe, CultureInfo cultureInfo, decimal defaultValue = 0.0m)
		{
			try
			{
				// Any parse failure, including empty text or overflow, returns the default.
				return xe != null ? decimal.Parse(xe.Value, cultureInfo) : defaultValue;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Lecture d'une liste des éléments contenue dans des balises
		/// </summary>
		/// <typeparam name="T">Type à renvoyer</typeparam>
		/// <param name="xe">XElement</param>
		/// <returns>Liste des Types T</returns>
		/// <remarks>
		/// eg <CAPsequence><CAPsequenceElement>ANN</CAPsequenceElement><CAPsequenceElement>COS</CAPsequenceElement><CAPsequenceElement>INV</CAPsequenceElement><CAPsequenceElement>MAT</CAPsequenceElement></CAPsequence>
		/// </remarks>
		public static List<T> GetList<T>(this XElement xe)
		{
			try
			{
				if (xe == null)
				{
					// A missing element gives null, not an empty list, so callers must check both
					// cases.
					return null;
				}
				var res = new List<T>();
				var elements = xe.Elements();
				elements?.ForEach(x =>
					{
						// One child that cannot convert makes the whole list null instead of
						// skipping that item.
						res.Add((T)Convert.ChangeType(x.Value, typeof(T)));
					}
					);
				return res;
			}
			catch (Exception _)
			{
				return null;
			}
		}
	}
}
