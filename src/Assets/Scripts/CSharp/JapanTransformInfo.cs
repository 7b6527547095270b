/*
 * Holds build information as read-only static strings (company, application name, version, build
 * date, bundle identifier and store platform name) so that any code can read them without making
 * an instance.
 */
using UnityEngine;

//============================================
//
//  ビルド情報群
//
//============================================

namespace jp.co.lanvivia.physics.buildinfo
{
    /// <summary>
    /// The fields are static readonly, so each value is set once when the type initializes and
    /// cannot be reassigned later.
    /// </summary>
    public static class BuildInformation
    {
        //会社名
        public static readonly string COMPANY_NAME = "lanvivia Inc.";

        //アプリケーション名
        public static readonly string APP_NAME = "Q";

        //バージョン
        public static readonly string APP_VERSION = "1.9.0";

        //制作日付
        public static readonly string BUILT_DATE = "2016_0208";

        //制作日付詳細
        public static readonly string BUILT_DATE_DETAIL = "2016/02/08 17:52:29";

        //バンドルID
        public static readonly string BUNDLE_IDENTIFIER = "jp.co.lanvivia.physics";

        //プラットフォーム名(ストア)
        public static readonly string PLATFORM_NAME = "google";

    }
}
