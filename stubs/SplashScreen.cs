// Stand-in for the native splash-screen plug-in that SelectLevel calls: there is no native splash
// here, only whether it still shows.
public static class SplashScreen
{
    public static bool isVisible = true;

    public static void Hide() => isVisible = false;
}
