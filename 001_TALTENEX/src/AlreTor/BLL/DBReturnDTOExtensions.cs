namespace AlreTor.BLL
{
    public static class DBReturnDTOExtensions
    {
        /// <summary>
        /// Shorthand to quickly check if DBReturnDTO object is not null, Parsed and IsSuccess 
        /// </summary>
        /// <param name="dbReturn"></param>
        /// <returns></returns>
        public static bool IsParsedAndSuccess(this BLL.DAL.Remote.Service.DTO.DBReturnDTO dbReturn)
        {
            // The null check comes first, so the short-circuit prevents member access on a null
            // result.
            return dbReturn != null && dbReturn.Parsed && dbReturn.IsSuccess;
        }
    }
}
