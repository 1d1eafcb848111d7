/*
 * A titled notice with its text and the FromDT to ToDT window it applies to.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class OperationStatus
    {
        public string Title { get; set; }
        public string Text { get; set; }

        public DateTime FromDT { get; set; }
        public DateTime ToDT { get; set; }
    }
}
