namespace Welririx.Billing
{
    /// <summary>How far the viewer's right side groups were drawn.</summary>
    public enum kSectionPosition
    {
        None,
        LastProcessed
    }
}
