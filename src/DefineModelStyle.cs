/*
 * Maps a model name to a ModelStyle (model, tint, scale, skin) for each Style. Init reads the
 * Default, Human and Alien documents from the ModelStyle data folder into one dictionary each,
 * keyed by each entry's source attribute. GetModel looks in the style's own dictionary, then in
 * Default, and otherwise builds a plain style from the model name and caches it in Default.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;

public class ModelStyle
{
    public InfoModel infoModel;
    /// <summary>
    /// The all-zero color stays when the data gives no color attribute.
    /// </summary>
    public Color color = new Color(0, 0, 0, 0);
    public float scale = 1.0f;
    public string skin = string.Empty;
}

public class DefineModelStyle {

    /// <summary>
    /// One dictionary per Style, indexed by (int)style; null until Init.
    /// </summary>
    static Dictionary<string, ModelStyle>[] m_Dict = null;
    /// <summary>
    /// Fallback shared by all styles, which also collects the styles GetModel builds on demand.
    /// </summary>
    static Dictionary<string, ModelStyle> m_DictDefault;

    /// <summary>
    /// Init must have run. An entry in the style's own dictionary wins over a Default entry with
    /// the same name.
    /// </summary>
    public static ModelStyle GetModel(Style style, string name) {
        ModelStyle modelStyle = null;

        if (m_Dict[(int)style].TryGetValue(name, out modelStyle)) {
            return modelStyle;
        }
        if (m_DictDefault.TryGetValue(name, out modelStyle)) {
            return modelStyle;
        }

        // A model that cannot be found is logged but still cached with a null infoModel, so later
        // calls return that entry without logging again.
        InfoModel infoModel = InfoModel.GetIfHas(name);
        if (infoModel == null) {
            Debug.LogError(string.Format("<{0}><{1}> modelStyle no found", style.ToString(), name));
        }

        modelStyle = new ModelStyle { infoModel = infoModel };
        // From here on the same name under any style resolves to this entry unless that style has
        // its own.
        m_DictDefault.Add(name, modelStyle);

        return modelStyle;
    }

    public static void Init() {
        if (m_Dict == null) {
            // Two slots, one each for Human and Alien at their int values.
            m_Dict = new Dictionary<string, ModelStyle>[2];
            m_Dict[(int)Style.Human] = new Dictionary<string, ModelStyle>();
            m_Dict[(int)Style.Alien] = new Dictionary<string, ModelStyle>();

            m_DictDefault = new Dictionary<string, ModelStyle>();
        }

        var path = "Data/Define/ModelStyle";
        Dictionary<string, XmlDocument> dictXmlDoc = CibaXmlLoad.LoadAllFromAsset(path);

        foreach (var data in dictXmlDoc) {
            Dictionary<string, ModelStyle> dict = null;
            // The document key picks the target dictionary; any other key leaves dict null and the
            // document is skipped.
            switch (data.Key) {
                case "Default": {
                        dict = m_DictDefault;
                        break;
                    }
                case "Human": {
                        dict = m_Dict[(int)Style.Human];
                        break;
                    }
                case "Alien": {
                        dict = m_Dict[(int)Style.Alien];
                        break;
                    }
            }

            if (dict == null) {
                continue;
            }

            XmlElement elRoot = (XmlElement)data.Value.SelectSingleNode("/ModelStyle");

            // Each child element is one entry: source is the lookup name, model names the
            // InfoModel, and scale, skin and color override the ModelStyle defaults only when
            // present.
            foreach (XmlElement elNode in elRoot.ChildNodes) {
                string source = elNode.GetAttribute("source");
                ModelStyle modelStyle = new ModelStyle();
                InfoModel infoModel = InfoModel.Get(elNode.GetAttribute("model"));
                if (infoModel != null) {
                    modelStyle.infoModel = infoModel;
                    if (elNode.HasAttribute("scale")) {
                        // The data writes dot decimals ("1.5"), read alike in every locale.
                        modelStyle.scale = float.Parse(elNode.GetAttribute("scale"), System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (elNode.HasAttribute("skin")) {
                        modelStyle.skin = elNode.GetAttribute("skin");
                    }

                    if (elNode.HasAttribute("color")) {
                        modelStyle.color = CibaColor.HexStrToColor(elNode.GetAttribute("color"));
                    }

                    // source must be unique within one document, since Dictionary.Add throws on a
                    // duplicate key.
                    dict.Add(source, modelStyle);

                }
                else {
                    // An entry whose model cannot be resolved is left out, so GetModel falls
                    // through to Default or builds one on demand.
                    Debug.LogError(string.Format("ModelStyle <{0}><{1}><{2}> get infoModel fail", data.Key, source, elNode.GetAttribute("model")));
                }
            }
        }
    }
}
