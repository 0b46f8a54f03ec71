/*
 * Passes home, services, blogs and chambers requests straight to a HomeRepository that it creates
 * on first use and keeps for its own lifetime. The services and blogs calls ask the repository to
 * also attach chamber details and user info, so each of them costs six stored-procedure calls.
 */
using FightDiabetes.Models.Home;
using FightDiabetes.Repository;

namespace FightDiabetes.Providers
{
    public class HomeProvider
    {
        private HomeRepository _homeRepository;
        public HomeRepository HomeRepository
        {
            get
            {
                return _homeRepository ?? (_homeRepository = new HomeRepository());
            }
        }

        public HomePageInfo GetHomePageInfo()
        {
            return HomeRepository.GetHomePageInfo();
        }

        public HomePageInfo GetServicesInfo()
        {
            return HomeRepository.GetServicesInfo(includeChamberDetails: true);
        }

        public HomePageInfo GetBlogsInfo()
        {
            return HomeRepository.GetBlogsInfo(includeChamberDetails: true);
        }

        public HomePageInfo GetChambersInfo()
        {
            return HomeRepository.GetChambersInfo();
        }
    }
}
