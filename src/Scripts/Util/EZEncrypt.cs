using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

/// <summary>
/// EZ 암/복호화 클래스
/// </summary>
public static partial class EZEncrypt
{
	/// <summary>
	/// Encode block size
	/// </summary>
	private const int ENCRYPT_BLOCK_SIZE = 128;

	/// <summary>
	/// Encode size
	/// </summary>
	private const int ENCRYPT_SIZE = 256;

	/// <summary>
	/// Dictionary size
	/// </summary>
	private const int DICT_SIZE = 255;

	/// <summary>
	/// Encode
	/// </summary>
	public static void Encode(string srcPath, string dstPath)
	{
		byte[] dictionary = CreateDictionary();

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

		int contentLength = bytes.Length;
		byte[] contentLengthBuffer = new byte[]
		{
			(byte)((contentLength >> 24) & DICT_SIZE),
			(byte)((contentLength >> 16) & DICT_SIZE),
			(byte)((contentLength >> 8) & DICT_SIZE),
			(byte)(contentLength & DICT_SIZE)
		};

		int dictPointer = 0;

		Action<byte[], int, int> encrypter = (_data, _ofs, _len) =>
		{
			for (int i = _ofs; i < _ofs + _len; i++)
			{
				_data[i] = (byte)(_data[i] ^ dictionary[dictPointer]);

				dictPointer++;
				dictPointer %= DICT_SIZE;
			}
		};

		// 콘텐츠 길이 암호화
		encrypter(contentLengthBuffer, 0, contentLengthBuffer.Length);

		// 암호화 되는 바이트 길이 체크
		if (contentLength < ENCRYPT_BLOCK_SIZE)
		{
			encrypter(bytes, 0, contentLength);
		}
		else if (contentLength < ENCRYPT_SIZE)
		{
			encrypter(bytes, 0, ENCRYPT_BLOCK_SIZE);
		}
		else
		{
			// 앞쪽 128바이트 암호화
			encrypter(bytes, 0, ENCRYPT_BLOCK_SIZE);

			// 뒤쪽 128바이트 암호화
			encrypter(bytes, contentLength - ENCRYPT_BLOCK_SIZE, ENCRYPT_BLOCK_SIZE);
		}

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
	/// Decode
	/// </summary>
	public static byte[] Decode(string srcPath)
	{
		byte[] res;

		using (FileStream fs = new FileStream(srcPath, FileMode.Open))
		{
			res = Decode(fs);
		}

		return res;
	}

	/// <summary>
	/// Decode in memory
	/// </summary>
	public static byte[] Decode(byte[] data)
	{
		byte[] res;

		using (MemoryStream ms = new MemoryStream(data))
		{
			res = Decode(ms);
		}

		return res;
	}

	/// <summary>
	/// Decode from stream
	/// </summary>
	public static byte[] Decode(Stream input)
	{
		byte[] bytes;
		int i;
		int j;

		int dictPointer = 0;

		using (BinaryReader fs = new BinaryReader(input))
		{
			byte[] length = new byte[4];
			int contentLength;

			// 사전 가져오기 및 포인터 초기화
			byte[] dictionary = fs.ReadBytes(DICT_SIZE);
			dictPointer = 0;

			// 표기 길이 가져오기
			length[0] = fs.ReadByte();
			length[1] = fs.ReadByte();
			length[2] = fs.ReadByte();
			length[3] = fs.ReadByte();

			// 표기 길이 복호화
			for (i = 0, j = length.Length; i < j; ++i)
			{
				length[i] = (byte)(length[i] ^ dictionary[dictPointer]);

				dictPointer++;
				dictPointer %= DICT_SIZE;
			}

			// 표기 길이 계산
			contentLength = ((length[0] & DICT_SIZE) << 24) & int.MaxValue;
			contentLength |= ((length[1] & DICT_SIZE) << 16) & int.MaxValue;
			contentLength |= ((length[2] & DICT_SIZE) << 8) & int.MaxValue;
			contentLength |= length[3] & DICT_SIZE & int.MaxValue;

			// 암호화된 내용 가져오기
			bytes = fs.ReadBytes(contentLength);

			j = bytes.Length;

			if (j < ENCRYPT_BLOCK_SIZE)
			{
				// 내용 길이가 128바이트 미만일 경우 전체 복호화
				for (i = 0; i < j; i++)
				{
					bytes[i] = (byte)(bytes[i] ^ dictionary[dictPointer]);

					dictPointer++;
					dictPointer %= DICT_SIZE;
				}
			}
			else if (j < ENCRYPT_SIZE)
			{
				// 앞쪽 128바이트 복호화
				for (i = 0; i < ENCRYPT_BLOCK_SIZE; i++)
				{
					bytes[i] = (byte)(bytes[i] ^ dictionary[dictPointer]);

					dictPointer++;
					dictPointer %= DICT_SIZE;
				}
			}
			else
			{
				// 앞쪽 128바이트 복호화
				for (i = 0; i < ENCRYPT_BLOCK_SIZE; i++)
				{
					bytes[i] = (byte)(bytes[i] ^ dictionary[dictPointer]);

					dictPointer++;
					dictPointer %= DICT_SIZE;
				}

				// 뒤쪽 128바이트 복호화
				j = bytes.Length;
				i = bytes.Length - ENCRYPT_BLOCK_SIZE;

				for (; i < j; i++)
				{
					bytes[i] = (byte)(bytes[i] ^ dictionary[dictPointer]);

					dictPointer++;
					dictPointer %= DICT_SIZE;
				}
			}
		}

		return bytes;
	}
}
