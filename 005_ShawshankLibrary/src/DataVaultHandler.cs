namespace ShawshankLibrary
{
    /// <summary>Joins the Data Vault tab's model to the vault client.</summary>
    public class DataVaultHandler
    {
    }
}
