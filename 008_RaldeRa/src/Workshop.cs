/*
 * Exposes workshop save data to storage through the untyped Persistence property; other types set
 * null.
 */
using CALRIRO.Model;
using Storage;

public class Workshop : IPersistence
{
	public WorkshopData WorkshopData { get; set; }

	public object Persistence
	{
		get
		{
			return this.WorkshopData;
		}
		set
		{
			this.WorkshopData = value as CALRIRO.Model.WorkshopData;
		}
	}
}
