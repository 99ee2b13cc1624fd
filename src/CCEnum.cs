using System;

/// <summary>
/// The texts of enum values used in asset names.
/// </summary>
public static class CCEnum
{
    /// <summary>
    /// The value's asset text, as Get(value, 0).
    /// </summary>
    public static string Get(Enum value)
    {
        return Get(value, 0);
    }

    /// <summary>
    /// index 0: the asset text: a dress type in lower case ("top", "headdress"), a party category
    /// as its number, a character as a letter (Character_1 is "A"), any other value in lower case.
    /// Any other index: the value's name.
    /// </summary>
    public static string Get(Enum value, int index)
    {
        if (index != 0)
            return value.ToString();

        if (value is PartyCategory)
            return Convert.ToInt32(value).ToString();

        if (value is GameCharacterID)
        {
            int number = Convert.ToInt32(value);
            if (number >= (int)GameCharacterID.Character_1 && number <= (int)GameCharacterID.Character_4)
                return ((char)('A' + number - 1)).ToString();
            return value.ToString();
        }

        return value.ToString().ToLowerInvariant();
    }
}
