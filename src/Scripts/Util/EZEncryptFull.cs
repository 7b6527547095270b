/*
 * Encrypts a whole file by XOR with a 128-byte key, then restores it from a file or a byte array.
 * The output is the key, then a 4-byte big-endian length, then the content, with length and
 * content XORed as one continuous stream. The static key and pointer are shared by every call.
 * Each Decode resets the pointer and replaces the key with the one it reads.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// EZ 암/복호화 클래스
/// </summary>
public static partial class EZEncryptFull
{
	/// <summary>
	/// Dictionary size
	/// </summary>
	private const int DICT_SIZE = 128;

	/// <summary>
	/// Key bytes. Encode writes them out as the header, and Decode overwrites them with the header
	/// it reads.
	/// </summary>
	private static byte[] dictionary;
	/// <summary>
	/// Next key index. It is not reset between the length and the content, so the content starts at
	/// key byte 4.
	/// </summary>
	private static int dictPointer;

	/// <summary>
	/// Encode
	/// </summary>
	public static void Encode(string srcPath, string dstPath)
	{
		InitDictionary();

		byte[] bytes;
		using (FileStream fs = new FileStream(srcPath, FileMode.Open))
		{
			int read = 0;
			long length = fs.Length;
			bytes = new byte[length];

			while (true)
			{
				int i = fs.Read(bytes, read, (int)length);

				// 읽기 실패시 return
				if (i <= 0)
					break;

				read += i;
				length -= i;
			}
		}

		// Split big-endian, e.g. 300 bytes → 00 00 01 2C.
		int contentLength = bytes.Length;
		byte[] contentLengthBuffer = new byte[]
		{
			(byte)((contentLength >> 24) & 255),
			(byte)((contentLength >> 16) & 255),
			(byte)((contentLength >> 8) & 255),
			(byte)(contentLength & 255)
		};
		
		// The order matters. The length uses key bytes 0–3 and the content continues from 4, and
		// Decode must consume them in the same order.
		Encrypt(contentLengthBuffer);
		Encrypt(bytes);

		// 쓰기
		using (BinaryWriter writer = new BinaryWriter(new FileStream(dstPath, FileMode.Create)))
		{
			writer.Write(dictionary);

			writer.Write(contentLengthBuffer[0]);
			writer.Write(contentLengthBuffer[1]);
			writer.Write(contentLengthBuffer[2]);
			writer.Write(contentLengthBuffer[3]);

			writer.Write(bytes);
		}
	}

	/// <summary>
	/// Reads a file back in the layout Encode writes. The key and pointer state are replaced, so
	/// each call starts fresh.
	/// </summary>
	public static byte[] Decode(string srcPath)
	{
		byte[] res = new byte[0];

		using (BinaryReader fs = new BinaryReader(new FileStream(srcPath, FileMode.Open, FileAccess.Read)))
		{
			byte[] length = new byte[4];
			int contentLength;

			// 포인터 초기화
			ResetDictionaryPointer();

			// 사전 가져오기
			dictionary = fs.ReadBytes(DICT_SIZE);

			// 표기 길이 가져오기
			length[0] = fs.ReadByte();
			length[1] = fs.ReadByte();
			length[2] = fs.ReadByte();
			length[3] = fs.ReadByte();

			// 표기 길이 복호화
			DecodeBytes(length);

			// 표기 길이 계산
			contentLength = ((length[0] & 255) << 24) & int.MaxValue;
			contentLength |= ((length[1] & 255) << 16) & int.MaxValue;
			contentLength |= ((length[2] & 255) << 8) & int.MaxValue;
			contentLength |= length[3] & 255 & int.MaxValue;

			// 암호화된 내용 가져오기
			res = fs.ReadBytes(contentLength);

			// 바이트 복호화
			DecodeBytes(res);
		}

		return res;
	}

	/// <summary>
	/// Same steps as the file overload, read from an in-memory copy.
	/// </summary>
	public static byte[] Decode(byte[] _data)
	{
		byte[] res = new byte[0];

		using (Stream ms = new MemoryStream(_data))
		{
			using (BinaryReader fs = new BinaryReader(ms))
			{
				byte[] length = new byte[4];
				int contentLength;

				// 포인터 초기화
				ResetDictionaryPointer();

				// 사전 가져오기
				dictionary = fs.ReadBytes(DICT_SIZE);

				// 표기 길이 가져오기
				length[0] = fs.ReadByte();
				length[1] = fs.ReadByte();
				length[2] = fs.ReadByte();
				length[3] = fs.ReadByte();

				// 표기 길이 복호화
				DecodeBytes(length);

				// 표기 길이 계산
				contentLength = ((length[0] & 255) << 24) & int.MaxValue;
				contentLength |= ((length[1] & 255) << 16) & int.MaxValue;
				contentLength |= ((length[2] & 255) << 8) & int.MaxValue;
				contentLength |= length[3] & 255 & int.MaxValue;

				// 암호화된 내용 가져오기
				res = fs.ReadBytes(contentLength);

				// 바이트 복호화
				DecodeBytes(res);
			}
		}

		return res;
	}

	private static void ResetDictionaryPointer()
	{
		dictPointer = 0;
	}

	/// <summary>
	/// XORs one byte with the current key byte and advances the pointer, wrapping 127 → 0.
	/// </summary>
	private static byte Encrypt(byte _data)
	{
		// 바이트 암호화
		_data = (byte)(_data ^ dictionary[dictPointer]);

		// 사전 순환
		dictPointer++;
		dictPointer %= DICT_SIZE;

		return _data;
	}

	private static void Encrypt(byte[] _data)
	{
		// 암호화
		for (int i = 0, j = _data.Length; i < j; ++i)
		{
			_data[i] = Encrypt(_data[i]);
		}
	}

	/// <summary>
	/// Identical to Encrypt, since XOR with the same key byte undoes itself.
	/// </summary>
	private static byte DecodeByte(byte _data)
	{
		_data = (byte)(_data ^ dictionary[dictPointer]);

		// 사전 순환
		dictPointer++;
		dictPointer %= DICT_SIZE;

		return _data;
	}

	private static void DecodeBytes(byte[] _data)
	{
		// 복호화
		for (int i = 0, j = _data.Length; i < j; ++i)
		{
			_data[i] = DecodeByte(_data[i]);
		}
	}
}
