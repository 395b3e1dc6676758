namespace ShawshankLibrary
{
    /// <summary>The licence check.</summary>
    public class ProtectionInterface
    {
        public ProtectionInterface(bool validate)
        {
            Status = ProductKeyStatus.NotChecked;
        }

        public ProductKeyStatus Status { get; private set; }
    }
}
