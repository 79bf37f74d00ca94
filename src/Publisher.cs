/// <summary>
/// Store build targets; GoogleAndroidFree is the default in MainConfig.
/// </summary>
public enum Publisher {
    GoogleAndroidFree, GoogleAndroidFull, iOSFree, iOSFull, AndroidAmazon, WindowsStore, Steam
}
