// Stand-in: Android's Context and Uri are Java objects (Java.Lang.Object peers), which is how the
// ExoPlayer binding passes them as JNI arguments. The rest of both classes is in
// stubs/Android/Android/Content/Context.cs and Android/Net/Uri.cs.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
    }
}
