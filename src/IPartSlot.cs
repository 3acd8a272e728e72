public interface IPartSlot
{
	PartData Get ();
	
	void Take ();
	
	void Put (PartData partData);
}
