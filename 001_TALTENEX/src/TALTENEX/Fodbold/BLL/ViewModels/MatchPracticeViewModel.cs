/*
 * Minimal view model for the practice-match section whose only work is setting ViewTitle from the
 * text key "matchpractice_maintitle" through TXT.Get.
 */
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchPracticeViewModel : ViewModelBase
    {
        public MatchPracticeViewModel()
        {
            ViewTitle = TXT.Get("matchpractice_maintitle");
        }
    }
}
