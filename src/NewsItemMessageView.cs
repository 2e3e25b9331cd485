/*
 * Fills a news row for resource-change messages, choosing the title from the response type and
 * showing only the timestamp in the content label. Models that are not message models leave the
 * view unchanged.
 */
using UnityEngine;

public class NewsItemMessageView : NewsItemView
{

    public override void Refresh(NewsModel model)
    {
        if (model is NewsMessageModel)
        {
            this.model = model;
            NewsMessageModel messageanModel = model as NewsMessageModel;
            // Types 1 to 3 get a fixed title; any other type keeps whatever title the model
            // already had.
            switch (messageanModel.rsp.type)
            {
                case 1:
                    messageanModel.title = "修理坦克成功";
                    break;
                case 2:
                    messageanModel.title = "补充弹药成功";
                    break;
                case 3:
                    messageanModel.title = "购买成功";
                    break;
            }
            messageanModel.content = string.Empty;
            content.text = messageanModel.content + "\r\n" + messageanModel.dateTime.ToString("yyyy/MM/dd hh:mm:ss");
            title.text = messageanModel.title;
        }
    }
}
