/*
 * String extensions that replace each ruble sign with "RUB" and each dollar sign with "USD", or
 * list every character's hexadecimal code. Each one compares the character's four-digit uppercase
 * hex code.
 */
using UnityEngine;

public static class RUBConverter
{
  
    public static string RemoveRuble(this string value)
    {
       
      string result = string.Empty;
       
      foreach(char str in value)
      {
          if (((short)str).ToString("X4") == "20BD")
          {
              result += "RUB";
          }
          else
          {
              result += str;
          }
      }
      return result;
    }

    public static string RemoveDollar(this string value)
    {

        string result = string.Empty;

        foreach (char str in value)
        {
            if (((short)str).ToString("X4") == "0024")
            {
                result += "USD";
            }
            else
            {
                result += str;
            }
        }
        return result;
    }
     public static string ToUTF(this string value)
    {
 
      string result = string.Empty;
      
      foreach(char str in value)
      {
          // Example: "A$" becomes "0041 | 0024 | ", with a trailing separator after the last code.
          result += ((short)str).ToString("X4") + " | ";
      }
      return result;
    }
}
