using System;

/// <summary>
/// EZ 암/복호화 클래스 (사전)
/// </summary>
public static partial class EZEncrypt
{
	/// <summary>
	/// 사전 생성: 1~255 의 임의의 바이트 DICT_SIZE 개.
	/// 사전은 암호화된 파일의 앞에 쓰여지고, 복호화는 파일의 사전을 사용한다
	/// </summary>
	private static byte[] CreateDictionary()
	{
		Random random = new Random();
		byte[] dictionary = new byte[DICT_SIZE];

		for (int i = 0; i < DICT_SIZE; i++)
		{
			// 0 이면 XOR 해도 바뀌지 않으므로 제외
			dictionary[i] = (byte)random.Next(1, 256);
		}

		return dictionary;
	}
}
