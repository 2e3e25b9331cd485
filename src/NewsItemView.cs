/*
 * Base news row: Refresh copies a model's title into its label, writes the content with a
 * timestamp on a second line, and keeps the model.
 */
using UnityEngine;

public class NewsItemView : MonoBehaviour
{
    public UIWidget widget;
    public UISprite icon;
    public UILabel title;
    public UILabel content;
    public NewsModel model;

    void Start()
    {

    }

    void Update()
    {

    }
    public virtual void Refresh(NewsModel model)
    {
        title.text = model.title;
        content.text = model.content + "\r\n" + model.dateTime.ToString("yyyy/MM/dd hh:mm:ss");
        this.model = model;
    }
}
