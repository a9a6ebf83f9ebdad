// Stand-in for the anti-cheat kit's obscured types (CodeStage.AntiCheat.ObscuredTypes): ObscuredInt and
// ObscuredBool keep their value XOR-ed with a key and convert to and from plain values; ObscuredPrefs
// keeps ints and bools through PlayerPrefs, so records last.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		static int cryptoKey = 444444;
		int currentCryptoKey;
		int hiddenValue;

		ObscuredInt(int value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = value ^ cryptoKey;
		}

		// Values made from now on are hidden with the new key.
		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hiddenValue ^ value.currentCryptoKey; }
		public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt((int)value + 1); }
		public override string ToString() { return ((int)this).ToString(); }
	}

	public struct ObscuredBool
	{
		const byte cryptoKey = 215;
		byte hiddenValue;

		ObscuredBool(bool value)
		{
			hiddenValue = (byte)((value ? 1 : 0) ^ cryptoKey);
		}

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return (value.hiddenValue ^ cryptoKey) == 1; }
		public override string ToString() { return ((bool)this).ToString(); }
	}

	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	}
}
