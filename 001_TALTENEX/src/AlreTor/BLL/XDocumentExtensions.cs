using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;

namespace AlreTor.BLL
{
	/// <summary>
	/// Both file helpers resolve names against the platform documents folder and report failure
	/// through their return value instead of throwing.
	/// </summary>
	public static class XDocumentExtensions
	{
		/// <summary>
		/// Sauve le XDocument en tant que fichier dans le répertoire De mes documents de la plateforme
		/// </summary>
		/// <param name="x"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		/// remarks: cet appel doit être réalisé dans un projet visant iOS ou Android pour fonctionner. (Non MAUI)
		public static bool SaveToMyDocuments(this XDocument x, string filename)
		{
			try
			{
				// Any failure, from path to disk write, is turned into a false return.
				var docsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				var fullFilePath = Path.Combine(docsFolder, filename);
				x.Save(fullFilePath);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Charge un fichier du repertoire De mes documents de la plateforme en XDocument
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		/// remarks: cet appel doit être réalisé dans un projet visant iOS ou Android pour fonctionner. (Non MAUI)
		public static XDocument LoadXDocumentFromMyDocuments(this string filename)
		{
			try
			{
				var docsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				var fullFilePath = Path.Combine(docsFolder, filename);
				// A missing file and an unreadable or malformed file both give null, so callers
				// cannot tell them apart.
				return File.Exists(fullFilePath) ? XDocument.Load(fullFilePath) : null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// mise à jour de xdoc par expression xpath
		/// </summary>
		/// <param name="xdoc"></param>
		/// <param name="xpath"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		/// <remarks>//td[@class=\"ResultsAlt_Row\"]/a/text()</remarks>
		public static bool UpdateElementAtPath(this XDocument xdoc, string xpath, string value)
		{
			var ele = xdoc.XPathSelectElement(xpath);
			if (ele == null) return false;
			// A null value is written as an empty string; only the first element matching the
			// XPath is updated.
			ele.Value = value.EmptyIfNull();
			return true;
		}
	}
}
