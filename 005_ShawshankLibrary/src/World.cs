namespace ShawshankLibrary
{
    using System;
    using System.Threading;

    /// <summary>
    /// the World singleton is a central class to initialize global values
    /// as well as calculated global values
    /// </summary>
    static class World
    {
        /// <summary>
        /// Indicates if the World singleton has been initalized
        /// </summary>
        public static volatile bool Initialized = false;

        /// <summary>
        /// Metrics object
        /// </summary>
        public static Metrics Metrics;

        /// <summary>
        /// FeatureToggle object
        /// </summary>
        public static FeatureToggle FeatureToggle;

        /// <summary>
        /// ProtectionInterface object
        /// </summary>
        public static ProtectionInterface ProtectionInterface;

        /// <summary>
        /// Blacklist object
        /// </summary>
        public static Blacklist Blacklist = new Blacklist(true);

        /// <summary>
        /// initializer for the world singleton
        /// </summary>
        public static void Initialize()
        {
            // Each object is created before Initialized is set, so waiters never see a null
            // member.
            FeatureToggle = new FeatureToggle();
            ProtectionInterface = new ProtectionInterface(true);
            Metrics = new Metrics();

            // Set last; WaitForInitialize polls this flag, and it is never reset to false.
            Initialized = true;
        }


        /// <summary>
        /// will wait for the world singleton to finish initialization
        /// </summary>
        /// <param name="afterEachCheck">Action to execute after each check</param>
        public static void WaitForInitialize(Action afterEachCheck = null)
        {
            // Blocks the calling thread forever if Initialize is never called; run it off the UI
            // thread or pass a callback.
            while (!Initialized)
            {
                Thread.Sleep(500);
                // Runs once per 500 ms poll, only while still uninitialized, never after the flag
                // turns true.
                if (afterEachCheck != null) afterEachCheck();
            }
        }
    }   
}
