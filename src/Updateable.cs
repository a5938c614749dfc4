/// <summary>
/// Contract that receives an UpdateReason through a single RequestAttention call.
/// </summary>
public interface Updateable
{
	void RequestAttention(UpdateReason Info);
}
