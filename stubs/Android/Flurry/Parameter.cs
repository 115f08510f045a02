// Stand-in for the Flurry Analytics SDK binding (Flurry.Analytics.Parameter): one event parameter.
namespace Flurry.Analytics
{
    public partial class Parameter
    {
        public Parameter(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; private set; }
        public string Value { get; private set; }

        public override string ToString()
        {
            return Key + "=" + Value;
        }
    }
}
