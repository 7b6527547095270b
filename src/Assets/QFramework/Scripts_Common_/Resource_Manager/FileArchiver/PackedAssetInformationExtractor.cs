/*
 * Unpacks an in-memory zip into the download folder one file per frame, through a single shared
 * instance; ExtractArchive runs only when its enumerator is stepped, such as by StartCoroutine.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.util;

namespace jp.co.lanvivia.FileArchiver {
	/// <summary>
	/// まとめてダウンロードしたアーカイブ(zip)を、ダウンロードフォルダに展開する。
	/// アーカイブ内のパスが、中身のAssetのassetPathになる。
	/// </summary>
	public class PackedAssetInformationExtractor {
		static PackedAssetInformationExtractor instance;

		public static PackedAssetInformationExtractor Instance {
			get {
				if (instance == null) {
					instance = new PackedAssetInformationExtractor();
				}
				return instance;
			}
		}

		/// <summary>
		/// アーカイブを展開する。1ファイル書き込むごとに1フレーム待つ。
		/// </summary>
		/// <param name="data">ダウンロードしたアーカイブ。</param>
		/// <param name="packed">アーカイブのAsset情報。</param>
		public IEnumerator ExtractArchive(byte[] data, PackedAssetInformations packed) {
			string baseDir = AssetUtil.GetDownloadedAssetPath(null);

			using (var archive = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read)) {
				foreach (var entry in archive.Entries) {
					// フォルダのエントリは飛ばす
					if (string.IsNullOrEmpty(entry.Name)) {
						continue;
					}

					// The trailing separator keeps sibling folders out: with base /d/dl, the path
					// /d/dl2/x fails the prefix test while /d/dl/a/b.png passes.
					string rootDir = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
					string localPath = Path.GetFullPath(Path.Combine(baseDir, entry.FullName));
					// Entries such as ../x resolve outside rootDir, so they are logged and skipped
					// without a yield.
					if (!localPath.StartsWith(rootDir, StringComparison.Ordinal)) {
						Debug.LogError("Extract Error: " + packed.assetPath + " : " + entry.FullName);
						continue;
					}
					try {
						// Missing parent folders are created first, and ExtractToFile then
						// overwrites any existing file.
						Directory.CreateDirectory(Path.GetDirectoryName(localPath));
						entry.ExtractToFile(localPath, true);
					}
					catch (Exception e) {
						// A failure is logged for that entry and the loop continues, still
						// yielding a frame.
						Debug.LogError("Extract Error: " + packed.assetPath + " : " + entry.FullName);
						Debug.LogError("Message: " + e.Message);
					}
					yield return null;
				}
			}
		}
	}
}
