/*
 * Context-menu check that copies CHAR through RUBConverter.RemoveDollar and RUBConverter.ToUTF and
 * strips the ruble sign from a fixed sample.
 */
using UnityEngine;

public class RubConverterTEST : MonoBehaviour {
    public string CHAR;
    public string rub;
    public string dollar;
    public string utf;
    [ContextMenu("CHECK")]
    void Check() {
        dollar= utf=CHAR;
        dollar = RUBConverter.RemoveDollar(dollar);
        utf = RUBConverter.ToUTF(utf);
        string pesetas="123₽" ;
        rub = RUBConverter.RemoveRuble(pesetas);
    }

}
