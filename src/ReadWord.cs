/*
 * Fills a TextMeshProUGUI and/or legacy Text on the same GameObject with the localized word for
 * WordID. This happens each time the component is enabled, optionally passing the word through a
 * line-break conversion first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ReadWord:MonoBehaviour
{
    public int WordID = -1;// 為-1時OnEnable不執行任何動作
    private string word = "";
    public bool BreakLine;// 自動換行符
    void OnEnable()
    {
        // The default of -1 leaves whatever text the components already hold.
        if (this.WordID != -1)
        {
            this.word = CodeHelper.GetWord(this.WordID);
            
            //auto change line with chinese word
            if (BreakLine)
            {
                // TMP
                if (GetComponent<TextMeshProUGUI>() != null)
                    GetComponent<TextMeshProUGUI>().text = SDATA.DataUtil.ConvertBreakLine(ref this.word);

                // Both component types are checked independently, so each present one gets the
                // text.
                if (GetComponent<Text>() != null)
                    GetComponent<Text>().text = SDATA.DataUtil.ConvertBreakLine(ref this.word);
            }
            else
            {
                // TMP
                if (GetComponent<TextMeshProUGUI>() != null)
                    GetComponent<TextMeshProUGUI>().text = this.word;
                if (GetComponent<Text>() != null)
                    GetComponent<Text>().text = this.word;
            }
        }
    }
}
