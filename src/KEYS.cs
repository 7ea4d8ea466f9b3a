/// <summary>
/// キーのビットフラグ
/// </summary>
public enum KEYS
{
	/// <summary>
	/// Each value is a distinct power of two starting at 2, so keys combine with bitwise OR.
	/// </summary>
	A			= 2,
	B			= 4,
	X			= 8,
	Y			= 16,
	LEFT		= 32,
	RIGHT		= 64,
	UP			= 128,
	DOWN		= 256,
	L			= 512,
	R			= 1024,
	PLUS		= 2048,
	MINUS		= 4096,
	ALT_LEFT	= 8192,
	ALT_RIGHT	= 16384,
	ALT_UP		= 32768,
	ALT_DOWN	= 65536,
	ALT_A		= 131072,
	ALT_B		= 262144,
}
