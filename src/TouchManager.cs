public class TouchManager
{
	// -1 while nothing is touched.
	public int touchIndex = -1;
}
