namespace SELSAVIO.APP_VERSION
{
    public static class AppVersion
    {
        /// <summary>This channel's build is not the Arabic one.</summary>
        public static readonly bool IS_ARABIC_VERSION = false;
    }
}
