namespace TALTENEX.Fodbold.BLL.DAL.GenericDataService{

    /// <summary>
    /// Class containing communication parameters for the generic data service
    /// </summary>
    public static class GenericDataServiceUrls{

        /// <summary>
        /// Static fields start as null until assigned, so reads before setup return null.
        /// </summary>
        public static string GENERIC_DATA_SERVICE;

        public static string GENERIC_DATA_SERVICE_BASEURL;

    }

}
