namespace ALLATRO.Sdk.Ads.Scripts
{
    public class AdEnums
    {
        /// <summary>
        /// Decides the suffix of the cached image file; POPUP images keep the bare name.
        /// </summary>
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
