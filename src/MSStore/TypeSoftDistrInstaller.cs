namespace VelmeLio.MSStore
{
    // Способ установки: свой дистрибутив или Microsoft Store через winget
    public enum TypeSoftDistrInstaller
    {
        Distr,
        MSStore,
    }
}
