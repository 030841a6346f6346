namespace ALLATRO.Sdk.Ads.Scripts
{
    public class AdEnums
    {
        // Decides the suffix of the cached image file; POPUP images keep the bare name.
        public enum ImageType
        {
            MORE_GAME_BACKGROUND,
            MORE_GAME_ICON,
            POPUP
        }

        public enum BannerResponse
        {
            LOADED,
            FAILED
        }
    }
}
