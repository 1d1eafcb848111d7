using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public partial class UnionDTO
    {
        public static ServiceResult<UnionDTO> ParseList(string xml)
        {
            try
            {
                var items = new List<UnionDTO>();
                foreach (var x in XDocument.Parse(xml).Root.StripNameSpaces().Descendants("Union"))
                {
                    items.Add(GetSingle(x));
                }
                return new ServiceResult<UnionDTO>(items);
            }
            catch (Exception ex)
            {
                return new ServiceResult<UnionDTO>(false, ex);
            }
        }
    }
}
