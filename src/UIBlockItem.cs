/*
 * A draggable UI button that places pooled objects into the world. On release it takes a free pool
 * item with ChunkId and puts it at the mouse position converted to world space, with z set to 0.
 * It then activates the item and, if the item is a minion, calls Activate. The number of
 * placements left starts from the selected level's block entry with the same id and counts down on
 * the label.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBlockItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField] private string ChunkId;
    [SerializeField] private int ChunksMaxAmmount = 2;
    [SerializeField] private Text AmmountText;

    private int _chunksUsedAmmount;
    private Vector3 _startPos;
    private Image _image;

    void Start()
    {
        var blockInfo = AccountManager.Instance.GetSelectedLevel().UiBlocks.Find(x => x.Id.Equals(ChunkId));
        ChunksMaxAmmount = blockInfo.Ammount;
        _chunksUsedAmmount = ChunksMaxAmmount;
        AmmountText.text = _chunksUsedAmmount.ToString();        
        _image = GetComponent<Image>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _startPos = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        _image.transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The icon snaps back to where the drag began; the placement itself uses the mouse
        // position, not the pos argument.
        _image.transform.position = _startPos;
        TrySpawnChunkIn(_image.transform.position);
    }

    private void TrySpawnChunkIn(Vector3 pos)
    {
        if (_chunksUsedAmmount > 0)
        {
            var freeChunk = PoolManager.Instance.GetFreePoolItem<Transform>(ChunkId);
            if (freeChunk != null)
            {
                Debug.Log("freeChunk:" + freeChunk.name);

                Vector3 newSpawnPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                newSpawnPos.z = 0;
                
                freeChunk.transform.position = newSpawnPos;
                freeChunk.gameObject.SetActive(true);

                var baseMinion = freeChunk.GetComponent<MinionBase>();
                if (baseMinion != null)
                {
                    baseMinion.Activate();
                }
                _chunksUsedAmmount--;
                AmmountText.text = _chunksUsedAmmount.ToString();
            }
        }
    }
}
