using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using System;
using System.IO;

namespace TALTENEX.Fodbold.BLL
{
    public static class ACardDTOExtensions
    {
        /// <summary>
        /// Returns TRUE if the card is shared with another TALTENEX user
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool IsShared(this RefereeCardDTO o) => o.ShareCardPerson != null;

        /// <summary>
        /// Returns TRUE if the person has a photo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool HasPhoto(this RefereeCardDTO o) => o.Person != null && !o.Person.ImageUrl.IsNullEmptyOrWhiteSpace();

        /// <summary>
        /// Returns the local file path of the cached person photo, or null when the person has no photo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string GetPhotoLocalFilePath(this RefereeCardDTO o) => GetPhotoLocalFilePath(o, false);

        /// <summary>
        /// The file name depends only on Person.ID and is the same as the ACardDTO overload, so a
        /// referee card and an A-card for the same person share one cached file.
        /// </summary>
        public static string GetPhotoLocalFilePath(this RefereeCardDTO o, bool skipIfFileAbsent)
        {
            // Returns null when there is no photo URL, even if a cached file still exists on disk.
            if (o.Person == null || o.Person.ImageUrl.IsNullEmptyOrWhiteSpace()) return null;

            // filepath
            string fileName = $"{"CachedACardPhoto"}{o.Person.ID}";
            // MyDocuments maps to the app's private files folder on Android.
            var docFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var filePath = Path.Combine(docFolder, fileName);

            // optionally, skipIfFileAbsent
            if (skipIfFileAbsent && !File.Exists(filePath)) return null;

            // success!
            return filePath;
        }

        /// <summary>
        /// Converts the RefereeCardDTO to an array of description & value pairs
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static Tuple<string, string>[] GetCardInfoTextColumns(this RefereeCardDTO o)
        {
            // Any exception, for example a null Person, ends the method early and returns the rows
            // added so far instead of throwing.
            var uiData = new System.Collections.Generic.List<Tuple<string, string>>();

            try
            {
                // name of person
                if (!o.Person.FullName.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Navn", o.Person.FullName.Truncate(32)));
                }

                // union
                if (!o.ExamCityUnion.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Union", o.ExamCityUnion.Truncate(32)));
                }

                // referee area
                if (!o.RefArea.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Dommerområde", o.RefArea.Truncate(32)));
                }
                // examiner
                if (!o.Examiner.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Eksaminator", o.Examiner.Truncate(32)));
                }
                // exam date
                if (!o.ExamDate.ToShortDateString().IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Eksamens dato", o.ExamDate.ToString("dd-MM-yyyy").Truncate(32)));
                }
                // referee number
                if (!o.Number.ToString().IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Dommernummer", o.Number.ToString().Truncate(32)));
                }

                // add
                return uiData.ToArray();
            }
            catch
            {
                return uiData.ToArray();
            }
        }

        /// <summary>
        /// Returns TRUE if the card is shared with another TALTENEX user
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool IsShared(this ACardDTO o) => o.ShareCardPerson != null;

        /// <summary>
        /// Returns TRUE if the person has a photo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool HasPhoto(this ACardDTO o) => o.Person != null && !o.Person.ImageUrl.IsNullEmptyOrWhiteSpace();

        /// <summary>
        /// Returns the local file path of the cached person photo, or null when the person has no photo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string GetPhotoLocalFilePath(this ACardDTO o) => GetPhotoLocalFilePath(o, false);

        public static string GetPhotoLocalFilePath(this ACardDTO o, bool skipIfFileAbsent)
        {
            if (o.Person == null || o.Person.ImageUrl.IsNullEmptyOrWhiteSpace()) return null;

            // filepath
            string fileName = $"{"CachedACardPhoto"}{o.Person.ID}";
            var docFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var filePath = Path.Combine(docFolder, fileName);

            // optionally, skipIfFileAbsent
            if (skipIfFileAbsent && !File.Exists(filePath)) return null;

            // success!
            return filePath;
        }

        /// <summary>
        /// Converts the ACardDTO to an array of description & value pairs
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static Tuple<string, string>[] GetCardInfoTextColumns(this ACardDTO o)
        {
            // A null Person throws on the first Add, so the result is then an empty array.
            var uiData = new System.Collections.Generic.List<Tuple<string, string>>();

            try
            {
                // name of person
                uiData.Add(new Tuple<string, string>("Navn", o.Person.FullName));

                // committee, if any
                if (!o.CommitteeName.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Hverv", o.CommitteeName));
                }

                // union, if any
                if (o.Union != null && !o.Union.Id.IsNullEmptyOrWhiteSpace() && !o.Union.Name.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Union", o.Union.Name));
                }

                // card num
                uiData.Add(new Tuple<string, string>("Kortnr.", o.Number));

                // valid to
                uiData.Add(new Tuple<string, string>("Udløb", o.ValidTo.ToString("dd.MM.yyyy")));

                // member num
                uiData.Add(new Tuple<string, string>("DBUid", o.Person.TaltenexID().ToString()));

                // add
                return uiData.ToArray();
            }
            catch
            {
                return uiData.ToArray();
            }
        }

        /// <summary>
        /// Converts the shared ACardDTO to an array of description & value pairs
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static Tuple<string, string>[] GetSharedCardInfoTextColumns(this ACardDTO o)
        {
            var uiData = new System.Collections.Generic.List<Tuple<string, string>>();

            // Rows are added in display order; a null ShareCardPerson throws before any row is
            // added, so the result is then empty.
            try
            {
                // name of person
                uiData.Add(new Tuple<string, string>("Låner", o.ShareCardPerson.FullName));
                // A marker row with an empty value, placed between the borrower and the holder;
                // the string must match whatever the UI checks for.
                uiData.Add(new Tuple<string, string>("__DELIMITER__", ""));
                uiData.Add(new Tuple<string, string>("Indehaver", o.Person.FullName));

                // committee, if any
                if (!o.CommitteeName.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Hverv", o.CommitteeName));
                }

                // union, if any
                if (o.Union != null && !o.Union.Id.IsNullEmptyOrWhiteSpace() && !o.Union.Name.IsNullEmptyOrWhiteSpace())
                {
                    uiData.Add(new Tuple<string, string>("Union", o.Union.Name));
                }

                // card num
                uiData.Add(new Tuple<string, string>("Kortnr.", o.Number));

                // valid to
                uiData.Add(new Tuple<string, string>("Udløb", o.ValidTo.ToString("dd.MM.yyyy")));

                // add
                return uiData.ToArray();
            }
            catch
            {
                return uiData.ToArray();
            }
        }
    }
}
