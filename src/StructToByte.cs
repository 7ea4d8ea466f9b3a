/// <summary>
/// Extension methods that fill every element of a byte or int array with one byte value.
/// </summary>
public static class StructToByte 
{
	public static void set(this byte[] arr, byte value)
	{
		for (int i = 0; i < arr.Length; ++i)
		{
			arr[i] = value;
		}
	}
	
	public static void set(this int[] arr, byte value)
	{
		for (int i = 0; i < arr.Length; ++i)
		{
			arr[i] = value;
		}
	}
}
