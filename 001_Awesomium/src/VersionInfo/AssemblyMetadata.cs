/*
 * Holds version strings and hexadecimal key constants as compile-time values that other code and
 * attribute arguments can reference. The struct carries no instance data, so it never needs to be
 * created.
 */
namespace VersionInfo
{
	internal struct AssemblyMetadata
	{
		public const string ProductVersion = "1.6.5";
		/// <summary>
		/// The four-part assembly version and the three-part product version are separate literals,
		/// so a version change must update both by hand.
		/// </summary>
		public const string AssemblyVersion = "1.6.5.0";
		public const string PublicKeyToken = "e1a0d7c8071a5214";
		/// <summary>
		/// Each key is one long hex literal. Because it is const, its text is copied into each
		/// place that uses it at compile time, so an edit takes effect only after those places are
		/// rebuilt.
		/// </summary>
		public const string StrongNameKeyA = "0024000004800000940000000602000000240000525341310004000001000100cf35ba1a5d61e59a4c84b11bdbd686766ceb26dc689af1f733028e325b4230d947155876831b0ad740460e5fed078888372c48292e8341d60d1af737a8d390c35c5d0d1cbecd16d56b8db72fdb5dea03d80ca08ec60b179dc51fa526393c436ea0716ac0c535ee14711fa834520c6274ef9507db482f2050338fccdc68b4369f";
		public const string StrongNameKeyB = "002400000480000094000000060200000024000052534131000400000100010099fc5ec23632586192071654cc98789a7ccbf1a75963221647cd485b824d88cb8cfbf3d0d561e0b90fbb52a50d74b787f69d0f69b14a4442f02f3ac8a175ef6c5945a19c3dba4c97b3ea2059a6911324a76dec13be2d63db33f30289f888f0951e14f5edd2fb2cb52c48146f52c0f682c1561497331ebc991666a8e530cf579d";
		public const string StrongNameKeyC = "0024000004800000940000000602000000240000525341310004000001000100e360220ff1791ee864f5dac2332f19bd8958cf02e359521c5496b56e3b830820f94188cae813f4f2cda8f484635416cfb8a937b05044f9cc91838d73fd5d162c7abfe97ff566901bfd21abe784e1dce9628f6d8ab285523bbaca01198a3353d83f54571718ca9ea71c5ac1133fd7eff4c717a90a4b0e3c8e93b3ea3b6c89c5c5";
		public const string StrongNameKeyD = "00240000048000009400000006020000002400005253413100040000010001003b619f8519b27556ac21a33bc9165cc77e5190fe2035481a02eb29a655cf1f66be26ac2e1be36f1f96f7ab93882573f08b4333e391030cf36ca863e9d5ec7b8089cdc1a1d56b92e29c11bde4c357d179d0eb952ed7681e3a41d0ba2374b54b3c6a2cdd69e62ee45f7c462d0ac5269b5d056a048c3cbfd197449ecc4e10c414d2";
	}
}
