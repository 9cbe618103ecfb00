/*
 * Drives a star-rating dialog. Start numbers each child of StarRoot in sibling order and links it
 * back to this handler. Hovering a star shows it and every star before it as selected. Each of the
 * three choices closes the dialog through RatemeLevelHandler and MessageBox; a star click first
 * opens the rating page, and Never first disables future prompts through appInfos.
 */
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class StarHandler : MonoBehaviour
    {
        public GameObject StarRoot;
        public Sprite SelectedSprite;
        public Sprite UnselectedSprite;

        void Start()
        {
            // Every child of StarRoot must carry a StarButton; IDs follow sibling order starting
            // at 0.
            for (int i = 0; i < StarRoot.transform.childCount; i++)
            {
                StarButton s = StarRoot.transform.GetChild(i).GetComponent<StarButton>();
                s.ID = i;
                s.Handler = this;
            }
        }

        public void StarClicked()
        {
            SDKManager.Instance().ShowGameRatePage();
            RatemeLevelHandler.Instance.OnRatemeDialogClose();
            MessageBox.Instance().CloseMessageBox();

        }

        public void NeverClicked()
        {
            SDKManager.Instance().appInfos.IsRatemeDisabled = true;
            RatemeLevelHandler.Instance.OnRatemeDialogClose();
            MessageBox.Instance().CloseMessageBox();
        }

        public void MaybeClicked()
        {
            RatemeLevelHandler.Instance.OnRatemeDialogClose();
            MessageBox.Instance().CloseMessageBox();
        }

        public void HoverStar(int id)
        {
            // Selects children 0 through id, so hovering ID 2 lights three stars; HoverExitStar
            // resets the same range.
            for (int i = 0; i < id + 1; i++)
            {
                StarRoot.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = SelectedSprite;
            }
        }

        public void HoverExitStar(int id)
        {
            for (int i = 0; i < id + 1; i++)
            {
                StarRoot.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = UnselectedSprite;
            }
        }
    }	
}
