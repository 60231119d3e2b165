// The kind of off-screen indicator, handed to the indicator as its number.
public enum IndicatorType
{
    Target
}
