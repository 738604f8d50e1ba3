/*
 * Supplies the localized text for the inherited contact form: category choices with prefilled
 * message templates, a title, a description, a warning, an example address and a divider line.
 * Each property checks Language.NowLanguage on every read and returns Japanese text only for
 * Japanese, with English for every other language.
 */
using System.Collections.Generic;

public class ContactManager : JALNEDOR.ContactManagerBase
{
    /// <summary>
    /// Each pair holds a category label and the body template placed into the message, with an
    /// empty bullet line under each question for the user to fill in. Both languages list the same
    /// three categories in the same order: bug report, purchase not received, and other.
    /// </summary>
    protected override KeyValuePair<string, string>[] Category
    {
        get
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                return new KeyValuePair<string, string>[]
                {
                    new KeyValuePair<string, string>("バグ報告", "どのようなバグですか？\n・\n\nどのタイミングで発生しましたか？\n・\n\nその他ご自由に入力してください。\n・"),
                    new KeyValuePair<string, string>("課金未反映", "未反映の商品名・個数を入力してください。\n・"),
                    new KeyValuePair<string, string>("その他", "ご自由に入力してください。\n・")
                };
            }
            return new KeyValuePair<string, string>[]
            {
                new KeyValuePair<string, string>("Bug report", "How is this bug?\n･\n\nWhen it happened?\n･\n\nPlease input anything you want to tell us.\n･"),
                new KeyValuePair<string, string>("Item not received", "Please input the item and its qty which didn't receive.\n･"),
                new KeyValuePair<string, string>("Other", "Please type anything you want to .\n・")
            };
        }
    }

    /// <summary>
    /// Both identifiers are fixed strings that do not depend on the language.
    /// </summary>
    protected override string GenerateId
    {
        get
        {
            return "GenerateId";
        }
    }

    protected override string PublicId
    {
        get
        {
            return "PublicId";
        }
    }

    /// <summary>
    /// 表題
    /// </summary>
    protected override string TitleText
    {
        get
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                return "お問い合わせ";
            }
            return "Contact Us";
        }
    }

    /// <summary>
    /// 説明文
    /// </summary>
    protected override string DescriptionText
    {
        get
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                return "※未反映商品のお客様は\n購入した商品の再タップをお試しください。";
            }
            return "* Customers of unreflected products, please try re-tapping the items you bought.";
        }
    }

    /// <summary>
    /// 警告文
    /// </summary>
    protected override string ErrorText
    {
        get
        {
            // Both versions ask specifically for a Gmail address.
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                return "Gmailアドレスを入力してください！";
            }
            return "Please enter the Gmail.";
        }
    }

    /// <summary>
    /// メアドの例
    /// </summary>
    protected override string ExampleMailAddress
    {
        get
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                return "例:etc@gmail.com";
            }
            return "e.g.:etc@gmail.com";
        }
    }

    /// <summary>
    /// A localized divider line that tells the user to leave the content below it unchanged.
    /// </summary>
    protected override string Caution
    {
        get
        {
            if (Language.NowLanguage == Language.LANGUAGE.Japanese)
            {
                return "--------- 以下の内容はそのままで ---------";
            }
            return "--------- The followings are as it below ---------";
        }
    }
}
