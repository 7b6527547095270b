/*
 * NONE, at 0, means no error; the other codes follow as 1 to 4.
 */
namespace jp.co.zenvelia.resman.res
{
    public enum AssetErrorCode
    {
        NONE,
        UNKNWON,
        NOT_FOUND,
        NOT_SUPPORTED,
        BROKEN
    }
}
