using Update;

/// <summary>
/// 加解密统一API，设置密钥
/// </summary>
public static class StringCipher
{
    public static string Password = PRanDataEncrypt.Unscramble("");

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="QStr"></param>
    /// <returns></returns>
    public static string Encrypt(string QStr)
    {
        if (QStr != null)
        {
            return DESCrypt.string_Encrypt(QStr, StringCipher.Password);
        }

        return null;
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="QStr"></param>
    /// <returns></returns>
    public static string Decrypt(string QStr)
    {
        if (QStr != null)
        {
            return DESCrypt.string_Decrypt(QStr, StringCipher.Password);
        }

        return null;
    }
}
