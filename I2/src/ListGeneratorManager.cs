/*
 * Drives a layout preview: slider and input-field events set the size of a working-area rectangle
 * and a centered focused element, and the space on either side of the focused element along one
 * axis is filled with mirrored, scaled copies of a prefab. Changes cascade one way: working-area
 * values clamp the focused size, focused values recompute the copies' scale from the current
 * count, and count or scale edits recompute the other before Set_SideElements rebuilds the copies.
 * Every step reads and writes the same private fields, and each stage ends by writing its values
 * back into its own sliders and input fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ListGeneratorManager : MonoBehaviour
{
    /// <summary>
    /// Instantiated twice per side slot; its first child must carry a Text component, which the
    /// positive-side copy uses as a label.
    /// </summary>
    public GameObject ElementPrefab;

    public Slider WorkingAreaSliderX;
    public Slider WorkingAreaSliderY;
    public InputField WorkingAreaInputX;
    public InputField WorkingAreaInputY;
    public GameObject WorkingArea;

    public Slider FocusedElementSliderX;
    public Slider FocusedElementSliderY;
    public InputField FocusedElementInputX;
    public InputField FocusedElementInputY;
    public GameObject FocusedElement;

    public Slider SideElementsSliderNumber;
    public Slider SideElementsSliderPercentage;
    public InputField SideElementsInputNumber;
    public InputField SideElementsInputPercentage;
    public GameObject SideElements;

    /// <summary>
    /// Working-area size in pixels; input edits keep it within 1..1920 by 1..1080.
    /// </summary>
    private int workingAreaX = 200;
    private int workingAreaY = 200;

    /// <summary>
    /// Focused element size in pixels, kept no larger than the working area.
    /// </summary>
    private int focusedAreaX = 100;
    private int focusedAreaY = 100;

    /// <summary>
    /// Copies per side, so twice this many are instantiated.
    /// </summary>
    private int sideAreasNumber = 1;
    /// <summary>
    /// Scale applied to each copy as a fraction of the focused size; input edits keep it within
    /// 0..1, and 0 means no copies are drawn.
    /// </summary>
    private float sideAreasPercentage = 1;

    /// <summary>
    /// False lays the copies out along X, true along Y.
    /// </summary>
    private bool isVertical;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Rebuilds the whole chain so the side elements are recomputed along the new axis with the
    /// current count and a scale derived from it.
    /// </summary>
    public void Set_IsVertical_Toggle(bool isVertical)
    {

        this.isVertical = isVertical;

        Set_WorkingArea_Values();

    }



    //-----------------------------------------------------------------------------Set_WorkingArea_Values
    public void Set_WorkingArea_Slider_X(float workingAreaX)
    {
        // Convert.ToInt32 rounds the float to the nearest integer, ties to even; unlike the input
        // handlers, no range clamp is applied.
        this.workingAreaX = System.Convert.ToInt32(workingAreaX);

        Set_WorkingArea_Values();
    }
    public void Set_WorkingArea_Slider_Y(float workingAreaY)
    {
        this.workingAreaY = System.Convert.ToInt32(workingAreaY);

        Set_WorkingArea_Values();
    }

    public void Set_WorkingArea_Input_X(string workingAreaX)
    {
        // Convert.ToInt32 throws on empty or non-numeric text; the parsed value is then held to
        // 1..1920.
        this.workingAreaX = System.Convert.ToInt32(workingAreaX);

        if(this.workingAreaX < 1)
        {
            this.workingAreaX = 1;
        }
        else if(this.workingAreaX  > 1920)
        {
            this.workingAreaX = 1920; 
        }
        
        Set_WorkingArea_Values();
    }
    public void Set_WorkingArea_Input_Y(string workingAreaY)
    {
        // Same as the X handler, but capped at 1080.
        this.workingAreaY = System.Convert.ToInt32(workingAreaY);

        if (this.workingAreaY < 1)
        {
            this.workingAreaY = 1;
        }
        else if (this.workingAreaY > 1080)
        {
            this.workingAreaY = 1080;
        }

        Set_WorkingArea_Values();
    }


    //--------------------------------changes element Sliders, InputFields and also the Working Area itself
    private void Set_WorkingArea_Values()
    {

        WorkingAreaInputX.text = workingAreaX.ToString();
        WorkingAreaInputY.text = workingAreaY.ToString();

        WorkingAreaSliderX.value = workingAreaX;
        WorkingAreaSliderY.value = workingAreaY;

        WorkingArea.GetComponent<RectTransform>().sizeDelta = new Vector2(workingAreaX, workingAreaY);



        // Shrinks the focused size to fit before it is passed on, e.g. working 150 with focused
        // 200 gives focused 150, so the free space beside it is never negative.
        if(focusedAreaX > workingAreaX)
        {
            focusedAreaX = workingAreaX;
        }
        if (focusedAreaY > workingAreaY)
        {
            focusedAreaY = workingAreaY;
        }

        // The chain continues, so resizing the area also updates the focused element and rebuilds
        // the copies.
        this.Set_FocusedElement_Values();

    }



    //-----------------------------------------------------------------------------Set_FocusedArea_Values
    public void Set_FocusedElement_Slider_X(float focusedAreaX)
    {
        this.focusedAreaX = System.Convert.ToInt32(focusedAreaX);


        // The upper bound is read from the working area's RectTransform, which
        // Set_WorkingArea_Values keeps equal to workingAreaX.
        if(this.focusedAreaX < 1)
        {
            this.focusedAreaX = 1;
        }
        else if(this.focusedAreaX  > WorkingArea.GetComponent<RectTransform>().sizeDelta.x)
        {
            this.focusedAreaX = System.Convert.ToInt32(WorkingArea.GetComponent<RectTransform>().sizeDelta.x);
        }

        this.Set_FocusedElement_Values();
    }
    public void Set_FocusedElement_Slider_Y(float focusedAreaY)
    {
        this.focusedAreaY = System.Convert.ToInt32(focusedAreaY);

        if (this.focusedAreaY < 1)
        {
            this.focusedAreaY = 1;
        }
        else if (this.focusedAreaY > WorkingArea.GetComponent<RectTransform>().sizeDelta.y)
        {
            this.focusedAreaY = System.Convert.ToInt32(WorkingArea.GetComponent<RectTransform>().sizeDelta.y);
        }

        this.Set_FocusedElement_Values();
    }


    public void Set_FocusedElement_Input_X(string focusedAreaX)
    {
        // Same clamp as the slider handler, but Convert.ToInt32 throws on empty or non-numeric
        // text.
        this.focusedAreaX = System.Convert.ToInt32(focusedAreaX);

        if (this.focusedAreaX < 1)
        {
            this.focusedAreaX = 1;
        }
        else if (this.focusedAreaX > WorkingArea.GetComponent<RectTransform>().sizeDelta.x)
        {
            this.focusedAreaX = System.Convert.ToInt32(WorkingArea.GetComponent<RectTransform>().sizeDelta.x);
        }

        this.Set_FocusedElement_Values();
    }
    public void Set_FocusedElement_Input_Y(string focusedAreaY)
    {
        this.focusedAreaY = System.Convert.ToInt32(focusedAreaY);

        if (this.focusedAreaY < 1)
        {
            this.focusedAreaY = 1;
        }
        else if (this.focusedAreaY > WorkingArea.GetComponent<RectTransform>().sizeDelta.y)
        {
            this.focusedAreaY = System.Convert.ToInt32(WorkingArea.GetComponent<RectTransform>().sizeDelta.y);
        }

        this.Set_FocusedElement_Values();
    }



    //-------------------changes element Sliders, InputFields and also the Focused Area itself
    private void Set_FocusedElement_Values()
    {
        FocusedElementSliderX.value = focusedAreaX;
        FocusedElementInputX.text = focusedAreaX.ToString();

        FocusedElementSliderY.value = focusedAreaY;
        FocusedElementInputY.text = focusedAreaY.ToString();

        FocusedElement.GetComponent<RectTransform>().sizeDelta = new Vector2(focusedAreaX, focusedAreaY);

        // A focused-size change keeps the current count and recomputes the scale from it.
        this.Set_SideElements_Slider();

    }



    //------------------------------------------------------------pass sideAreasNumber or sideAreasPercentage to Set_SideElements_Slider or Set_SideElements_Input
    public void Set_SideElements_Slider_Number(float sideAreasNumber)
    {
        // No clamp here, unlike the input handler's 1..20.
        this.sideAreasNumber = System.Convert.ToInt32(sideAreasNumber);
        this.Set_SideElements_Slider();
    }

    public void Set_SideElements_Input_Number(string sideAreasNumber)
    {
        // Held to 1..20 copies per side.
        this.sideAreasNumber = System.Convert.ToInt32(sideAreasNumber);
        if(this.sideAreasNumber < 1)
        {
            this.sideAreasNumber = 1;
        }
        else if (this.sideAreasNumber > 20)
        {
            this.sideAreasNumber = 20;
        }
        this.Set_SideElements_Slider();
    }

    public void Set_SideElements_Slider_Percentage(float sideAreasPercentage)
    {
        this.sideAreasPercentage = sideAreasPercentage;
        // A scale change keeps the scale and derives the count from it instead.
        this.Set_SideElements_Input();
    }

    public void Set_SideElements_Input_Percentage(string sideAreasPercentageString)
    {
        // float.Parse uses the current culture and throws on text it cannot read; the value is
        // then held to 0..1.
        this.sideAreasPercentage = float.Parse(sideAreasPercentageString);

        if(this.sideAreasPercentage < 0)
        {
            this.sideAreasPercentage = 0;
        }
        else if (this.sideAreasPercentage > 1)
        {
            this.sideAreasPercentage = 1;
        }

        this.Set_SideElements_Input();
    }



    //------------------------change approprietly the Sliders and InputFields
    private void Set_SideElements_Slider()
    {
        // Each copy gets an equal slot in the free half-space beyond the focused element, after a
        // 10 px gap per copy. Example, horizontal: working 200, focused 100 and count 1 give (100
        // − 50 − 10) / 1 = 40 px, so the scale is 40 / 100 = 0.4.
        if (!isVertical)
        {
            float sideAreasSizeX = ((workingAreaX / 2f) - (focusedAreaX / 2f) - (10f * sideAreasNumber)) / sideAreasNumber;
            sideAreasPercentage = sideAreasSizeX / focusedAreaX;

        }
        else
        {
            float sideAreasSizeY = ((workingAreaY / 2f) - (focusedAreaY / 2f) - (10f * sideAreasNumber)) / sideAreasNumber;
            sideAreasPercentage = sideAreasSizeY / focusedAreaY;
        }

        // With too many copies for the free space the slot comes out negative; 0 then tells
        // Set_SideElements to draw none.
        if (sideAreasPercentage < 0)
        {
            sideAreasPercentage = 0;
        }

        Set_SideElements();
    }

    private void Set_SideElements_Input()
    {

        if (!isVertical)
        {
            // Inverse of Set_SideElements_Slider: the free half-space divided by one scaled copy
            // plus its 10 px gap. Example: working 200, focused 100 and scale 0.1 give 50 / 20 =
            // 2.5, which Convert.ToInt32 rounds to 2 (ties to even).
            sideAreasNumber = System.Convert.ToInt32((workingAreaX / 2f - focusedAreaX / 2f) / ((focusedAreaX * sideAreasPercentage) + 10));
                
        }
        else
        {
            sideAreasNumber = System.Convert.ToInt32((workingAreaY / 2f - focusedAreaY / 2f) / ((focusedAreaY * sideAreasPercentage) + 10));
        }


        // At least one copy per side; there is no upper bound here, so a small scale can yield
        // more than the input's 20.
        if (sideAreasNumber < 1)
        {
            sideAreasNumber = 1;
        }

        Set_SideElements();
    }


    //------------------------generate all the side elements
    //----------------------------------------------------------------------Set_SideElements
    private void Set_SideElements()
    {
        Transform elementTransform = WorkingArea.transform;
        List<GameObject> gameObjectsToDestroy = new List<GameObject>();

        // Keeps child 0 of WorkingArea and collects every later child, the copies from the
        // previous build, before destroying them.
        for (int i = 1; i < elementTransform.childCount; i++)
        {
            gameObjectsToDestroy.Add(elementTransform.GetChild(i).gameObject);
        }

        foreach (GameObject gameObject in gameObjectsToDestroy)
        {
            // Destroy completes later in the frame, so the old copies are still children while the
            // new ones are added.
            Destroy(gameObject);
        }


        // Checking for zero first also keeps 1 / sideAreasPercentage below from dividing by zero.
        if (sideAreasPercentage <= 0)
        {
            // No free space for side copies at this scale, so none are drawn.
        }
        else if (!isVertical)
        {
            // Slot size is recomputed from the count even when the scale came from the input path,
            // so spacing follows the count while size follows the scale.
            float sideAreasSize = ((workingAreaX / 2f) - (focusedAreaX / 2f) - (10 * sideAreasNumber)) / sideAreasNumber;
            for (int i = 0; i < sideAreasNumber; i++)
            {
                // Center of slot i, measured from the focused element's center. Example: focused
                // 100 and slot 40 give 50 + 10 + 20 = 80 for i = 0 and 80 + 50 = 130 for i = 1.
                float positionX = (focusedAreaX / 2) + 10 + (sideAreasSize / 2) + (i * (sideAreasSize + 10));
                GameObject SideElement1 = Instantiate(ElementPrefab, WorkingArea.transform);
                SideElement1.GetComponent<RectTransform>().anchoredPosition = new Vector3(positionX, 0, 0);
                // Each copy keeps the focused element's size and is shrunk by localScale, e.g. 100
                // × 0.4 draws at 40 px, filling its slot when the scale came from the count.
                SideElement1.GetComponent<RectTransform>().sizeDelta = new Vector2(focusedAreaX, focusedAreaY);
                SideElement1.GetComponent<RectTransform>().localScale = new Vector3(sideAreasPercentage, sideAreasPercentage, sideAreasPercentage);
                // Only the positive-side copy is labelled with its position.
                SideElement1.transform.GetChild(0).gameObject.GetComponent<Text>().text = positionX.ToString();
                // Font size is divided by the scale so the label appears at about 30 after
                // shrinking, e.g. scale 0.4 gives 75.
                SideElement1.transform.GetChild(0).gameObject.GetComponent<Text>().fontSize = System.Convert.ToInt32(30 * (1 / sideAreasPercentage));

                GameObject SideElement2 = Instantiate(ElementPrefab, WorkingArea.transform);
                // Mirror copy at the same distance on the negative side.
                SideElement2.GetComponent<RectTransform>().anchoredPosition = new Vector3(positionX * -1, 0, 0);
                SideElement2.GetComponent<RectTransform>().sizeDelta = new Vector2(focusedAreaX, focusedAreaY);
                SideElement2.GetComponent<RectTransform>().localScale = new Vector3(sideAreasPercentage, sideAreasPercentage, sideAreasPercentage);
            }
        }

        else
        {
            // Same layout along Y, using the vertical sizes.
            float sideAreasSize = ((workingAreaY / 2f) - (focusedAreaY / 2f) - (10 * sideAreasNumber)) / sideAreasNumber;

            for (int i = 0; i < sideAreasNumber; i++)
            {
                float positionY = (focusedAreaY / 2) + 10 + (sideAreasSize / 2) + (i * (sideAreasSize + 10));
                GameObject SideElement1 = Instantiate(ElementPrefab, WorkingArea.transform);
                SideElement1.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, positionY, 0);
                SideElement1.GetComponent<RectTransform>().sizeDelta = new Vector2(focusedAreaX, focusedAreaY);
                SideElement1.GetComponent<RectTransform>().localScale = new Vector3(sideAreasPercentage, sideAreasPercentage, sideAreasPercentage);
                SideElement1.transform.GetChild(0).gameObject.GetComponent<Text>().text = positionY.ToString();
                SideElement1.transform.GetChild(0).gameObject.GetComponent<Text>().fontSize = System.Convert.ToInt32(30 * (1 / sideAreasPercentage));

                GameObject SideElement2 = Instantiate(ElementPrefab, WorkingArea.transform);
                SideElement2.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, positionY * -1, 0);
                SideElement2.GetComponent<RectTransform>().sizeDelta = new Vector2(focusedAreaX, focusedAreaY);
                SideElement2.GetComponent<RectTransform>().localScale = new Vector3(sideAreasPercentage, sideAreasPercentage, sideAreasPercentage);
            }
        }
        // Writes back whichever of count and scale was derived, so both controls match the copies
        // just built.
        SideElementsSliderNumber.value = sideAreasNumber;
        SideElementsInputNumber.text = sideAreasNumber.ToString();

        SideElementsSliderPercentage.value = sideAreasPercentage;
        SideElementsInputPercentage.text = sideAreasPercentage.ToString() ;

    }

    
}
