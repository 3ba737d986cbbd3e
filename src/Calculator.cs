/*
 * Adds three numbers typed through UI buttons. Digits are appended to a, b or c, and counter,
 * which Plus advances, picks the string. Update maps counter to the three flags and shows the
 * string being typed. Equal parses the strings and sums them, and from then on Update shows the
 * sum.
 */
using UnityEngine;
using UnityEngine.UI;
public class Calculator : MonoBehaviour
{
    public Text Show;
    private string a;
    private string b;
    private string c;
    private int counter;
    public bool firstval;
    public bool secondval;
    public bool thirdval;
    public bool equal;
    private string final;
    private int finalVal1;
    private int finalval2;
    private int finalval3;
    private int FinalVal;
    public Text text2;
    // Start is called before the first frame update
    void Start()
    {
        firstval = true;
        secondval = false;
        thirdval = false;
    }

    // Update is called once per frame
    void Update()
    {
        // If counter goes past 2, no case matches, so the flags keep their last values and digits
        // keep going to c.
        if (counter == 0)
        {
            firstval = true;
            secondval = false;
            thirdval = false;
        }
        if (counter == 1)
        {
            firstval = false;
            secondval = true;
            thirdval = false;
        }
        if (counter == 2)
        {
            firstval = false;
            secondval = false;
            thirdval = true;
        }
        // Forcing counter to 5 stops every counter case from applying again, and because all three
        // flags are false, the chain below doesn't overwrite the sum.
        if (equal==true)
        {
            firstval = false;
            secondval = false;
            thirdval = false;
            counter = 5;
            Show.text = FinalVal.ToString();
        }
        if (firstval == true)
        {
            Show.text = a;
        }
        else if (secondval == true)
        {
            Show.text = b;
        }
        else if (thirdval == true)
        {
            Show.text = c;
        }

    }
    public void Btn1(string one)
    {
        if (firstval==true)
        {
            // The strings start as null, and concatenating null with a digit gives just the digit.
            a = a + one;
        }
        if (secondval == true)
        {
            b = b + one;
        }
        if (thirdval == true)
        {
            
            c = c + one;
        }
    }
    public void Plus()
    {
        counter+=1;
    }
    public void Equal()
    {
        equal = true;
        firstval = false;
        secondval = false;
        thirdval = false;
        // TryParse leaves 0 when it fails, so a="12", b="7" and c unset give 12 + 7 + 0 = 19.
        int.TryParse(a, out finalVal1);
        int.TryParse(b, out finalval2);
        int.TryParse(c, out finalval3);
        FinalVal = finalVal1 + finalval2 + finalval3;
        Debug.Log(FinalVal);
    }
}
