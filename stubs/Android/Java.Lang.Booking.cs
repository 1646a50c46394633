// Stand-in for Java.Lang.Throwable's getLocalizedMessage, as the payment screen reads a Stripe error.
namespace Java.Lang
{
    public partial class Exception
    {
        public virtual string LocalizedMessage => Message;
    }
}
