/// <summary>
/// A row of the offer table: an offer and the store product it is bought as.
/// </summary>
public class IapGDS
{
    public int iap_id;
    public string iap_name;
}
