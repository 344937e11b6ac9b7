/*
 * Forwards user targeting settings to one ads client, created by the factory on first use and kept
 * in a static field shared by every instance; setters return this for chaining.
 */
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class UserSettings
    {
        private static IAppodealAdsClient client;

        public UserSettings()
        {
            getInstance().getUserSettings();
        }

        private static IAppodealAdsClient getInstance()
        {
            if (client == null)
            {
                client = AppodealAdsClientFactory.GetAppodealAdsClient();
            }
            return client;
        }

        public UserSettings setAge(int age)
        {
            getInstance().setAge(age);
            return this;
        }

        public UserSettings setGender(Gender gender)
        {
            // Client codes are 1 to 3, not the enum's 0 to 2; a cast value outside the three
            // members returns null instead of this.
            switch (gender)
            {
                case Gender.OTHER:
                    getInstance().setGender(1);
                    return this;


                case Gender.MALE:
                    getInstance().setGender(2);
                    return this;


                case Gender.FEMALE:
                    getInstance().setGender(3);
                    return this;
            }
            return null;
        }

        public enum Gender
        {
            OTHER,
            MALE,
            FEMALE
        }
    }
}
