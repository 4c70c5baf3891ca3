/// <summary>
/// Target platforms with explicit values 1 to 12; no member uses zero.
/// </summary>
public enum Platform {
	iPhone = 1,
	WebPlayer = 2,
	iPad = 3,
	iPhoneRetina = 4,
	Standalone = 5,
	Android = 6,
	FlashPlayer = 7,
	NaCl = 8,
	WinOnlive = 9,
	OsxAppStore = 10,
	Kongregate = 11,
	Facebook = 12
}
