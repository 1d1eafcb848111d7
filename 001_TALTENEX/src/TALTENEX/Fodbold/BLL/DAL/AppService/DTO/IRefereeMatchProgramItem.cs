/*
 * Settable contract for one referee match program entry: date and time, pool and row by id and
 * name, referee role, stadium, field, address and coordinates.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO {

    public interface IRefereeMatchProgramItem {

        DateTime DateTime { get; set; }

        int PoolId { get; set; }

        string PoolName { get; set; }

        int RowId { get; set; }

        string RowName { get; set; }

        string RefereeRoleName { get; set; }

        string StadiumName { get; set; }

        string FieldName { get; set; }

        string StadiumAddress { get; set; }

        string StadiumZipCity { get; set; }

        double StadiumLatitude { get; set; }

        double StadiumLongitude { get; set; }

        /// <summary>
        /// Nullable, unlike the other numbers, so it may be absent.
        /// </summary>
        int? StadiumHaulage { get; set; }

    }

}
