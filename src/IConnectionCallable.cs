/// <summary>
/// The two callbacks that ConnectionController.WhenHasConnectionRun chooses between, depending on
/// whether the internet is reachable.
/// </summary>
public interface IConnectionCallable
{
	void OnConnectionSucceded ();
	void OnConnectionFailed ();
}
