/*
 * Lets the player inspect a character. Dragging rotates the Person about its vertical axis, and
 * the arrow buttons step through six skin textures on whichever of the man or woman renderers is
 * active. After each click the skin indices are saved through PlayingData. The arrows are hidden
 * at the ends of the range, indices 0 and 5, and both are hidden at Start when getChooseCountry
 * returns 0 or more. resetManArrow and resetWomanArrow re-sync the arrows to one character's
 * index.
 */
using UnityEngine;

//添加人物皮肤按钮点击事件并且修改皮肤显示
//在player预设上
public class PersonRotatePanel : MonoBehaviour
{
    UIEventListener listener;
    public Person person;

    public GameObject leftArrowButton;
    public GameObject rightArrowButton;
    /// <summary>
    /// The indices run from 0 to 5, so each array needs at least six textures.
    /// </summary>
    public Texture[] manSkin = new Texture[6]; //男
    public Texture[] womanSkin = new Texture[6];//女
    //显示人物皮肤的物体
    public SkinnedMeshRenderer manSkinObj;
    public SkinnedMeshRenderer womanSkinObj;
    /// <summary>
    /// Loaded from PlayingData in Start and written back after every arrow click.
    /// </summary>
    int manSkinNum = 0;
    int womanSkinNum = 0;

    // Use this for initialization
    void Start()
    {
        listener = UIEventListener.Get(gameObject);
        listener.onDrag += onDrag;

        if (leftArrowButton != null)
        {
            UIEventListener.Get(leftArrowButton).onClick = leftButtonClick;
        }
        if (rightArrowButton != null)
        {
            UIEventListener.Get(rightArrowButton).onClick = rightButtonClick;
        }

        manSkinNum = PlayingData.getManSkinNum();
        womanSkinNum = PlayingData.getWomanSkinNum();
        // With no country chosen, only the man index is checked here, hiding the left arrow at
        // index 0.
        if (PlayingData.getChooseCountry() >= 0)
        {
            leftArrowButton.SetActiveRecursively(false);
            rightArrowButton.SetActiveRecursively(false);
        }else if (manSkinNum == 0)
        {
            leftArrowButton.SetActiveRecursively(false);
        }

        // Both renderers get their saved texture, whether or not they are active.
        manSkinObj.material.mainTexture = manSkin[manSkinNum];
        womanSkinObj.material.mainTexture = womanSkin[womanSkinNum];
    }

    public void onDrag(GameObject go, Vector2 delta)
    {

        float dX = delta.x;

        Transform personTrans = person.gameObject.transform;

        Vector3 angles = personTrans.eulerAngles;
        // For example, a drag of 10 pixels to the right lowers the y angle by 20 degrees.
        angles.y += dX * -2f;
        personTrans.eulerAngles = angles;
    }

    //因为unity的bug，模型第一个皮肤在右方向多，所以对应图片在左边
    void leftButtonClick(GameObject button)
    {
        if (manSkinObj.gameObject.active)
        {
            // Leaving the last skin brings the right arrow back before the decrement.
            if (manSkinNum == 5)
            {
                rightArrowButton.SetActiveRecursively(true);
            }
            // The guard keeps the index at 0 or more, so repeated clicks at the first skin change
            // nothing.
            if (manSkinNum > 0)
            {
                manSkinNum--;
            }
            if (manSkinNum == 0)
            {
                leftArrowButton.SetActiveRecursively(false);
            }
            manSkinObj.material.mainTexture = manSkin[manSkinNum];
        }
        if (womanSkinObj.gameObject.active)
        {
            if (womanSkinNum == 5)
            {
                rightArrowButton.SetActiveRecursively(true);
            }
            if (womanSkinNum > 0)
            {
                womanSkinNum--;
            }
            if (womanSkinNum == 0)
            {
                leftArrowButton.SetActiveRecursively(false);
            }
            womanSkinObj.material.mainTexture = womanSkin[womanSkinNum];
        }
        // Both indices are saved even when only one changed.
        PlayingData.setSkinNum(manSkinNum, womanSkinNum);
    }
    /// <summary>
    /// Mirrors leftButtonClick. For example, at index 0 the left arrow reappears, the index becomes
    /// 1, and the right arrow is hidden only after reaching 5.
    /// </summary>
    void rightButtonClick(GameObject button)
    {
        if (manSkinObj.gameObject.active)
        {
            if (manSkinNum == 0)
            {
                leftArrowButton.SetActiveRecursively(true);
            }
            if (manSkinNum < 5)
            {
                manSkinNum++;
            }
            if (manSkinNum == 5)
            {
                rightArrowButton.SetActiveRecursively(false);
            }
            manSkinObj.material.mainTexture = manSkin[manSkinNum];
        }
        if (womanSkinObj.gameObject.active)
        {
            if (womanSkinNum == 0)
            {
                leftArrowButton.SetActiveRecursively(true);
            }
            if (womanSkinNum < 5)
            {
                womanSkinNum++;
            }
            if (womanSkinNum == 5)
            {
                rightArrowButton.SetActiveRecursively(false);
            }
            womanSkinObj.material.mainTexture = womanSkin[womanSkinNum];
        }
        PlayingData.setSkinNum(manSkinNum, womanSkinNum);
    }
    //以免国家初始化时重制箭头
    public void resetManArrow()
    {
        if (PlayingData.getChooseCountry() < 0) 
        {
            leftArrowButton.SetActiveRecursively(true);
            rightArrowButton.SetActiveRecursively(true);
        }
        if (manSkinNum == 0)
        {
            leftArrowButton.SetActiveRecursively(false);
        }
        else if (manSkinNum == 5)
        {
            rightArrowButton.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// Same as resetManArrow, but keyed on womanSkinNum.
    /// </summary>
    public void resetWomanArrow()
    {
        if (PlayingData.getChooseCountry() < 0)
        {
            leftArrowButton.SetActiveRecursively(true);
            rightArrowButton.SetActiveRecursively(true);
        }
        if (womanSkinNum == 0)
        {
            leftArrowButton.SetActiveRecursively(false);
        }
        else if (womanSkinNum == 5)
        {
            rightArrowButton.SetActiveRecursively(false);
        }
    }
}
