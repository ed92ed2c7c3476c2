/// <summary>
/// Holds the product ID sent, the ID returned, and whether the product was found, not found or is
/// still awaited.
/// </summary>
public class ProductData {
	
	#region “Constructors”
	public ProductData(){}

	#endregion
	
	#region “Properties”
	public string ProductIDSent { get; set; }
	public string ProductIDReturned { get; set; }
	public FoundTypes FoundType { get; set; }
	#endregion
	

	
	public enum FoundTypes
	{
		found,
		notFound,
		waitForReturn
	}
}
