using ReactiveUI;
using TALTENEX.Fodbold.BLL.ViewModels;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    public class ViewModelBaseTests
    {
        [Fact]
        public void A_page_request_reaches_the_screen_once_and_is_kept_as_the_origin()
        {
            var vm = new ViewModelBase();
            var seen = new List<System.AppPageManager.PageRequest>();
            vm.WhenAnyValue(x => x.PageRequest).Subscribe(r => { if (r != null) seen.Add(r); });

            vm.RequestPage("NewsPage");

            Assert.Equal("NewsPage", Assert.Single(seen).PageName);
            Assert.Null(vm.PageRequest);
            Assert.Same(seen[0], vm.PageRequestOrigin);
        }
    }
}
