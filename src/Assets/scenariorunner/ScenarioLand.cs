/*
 * Sizes and places a scenario's ground tiling, scroll bounds, outer boundary and box collider from
 * the scenario's expansion values. UpdateScenarioGroundSize needs scenario assigned first, and
 * sets the ground scale before the other widgets because they all derive from it.
 */
using UnityEngine;

public class ScenarioLand : MonoBehaviour {
    public UIWidget landScrollingBoundsWidget;
    public FUITiledSprite groundLayerWidget;
    public FUITiledSprite scenarioBoundaryWidget;

    [HideInInspector]
    public Scenario scenario = null;

    private static Vector2 repeatingTileSize = new Vector2( 144, 144 );
    public BoxCollider boxCollider {
        get {
            return collider as BoxCollider;
        }
    }

    public void UpdateScenarioGroundSize() {
        // Scale is whole 144-unit tiles per expansion cell, so a 3x2 expansion gives 432x288; the
        // Vector2 leaves z scale at 0.
        groundLayerWidget.transform.localScale = new Vector2( repeatingTileSize.x * scenario.expansionSize.x, 
            repeatingTileSize.y * scenario.expansionSize.y );

        groundLayerWidget.transform.localPosition = new Vector3( repeatingTileSize.x / 2 * ( 
            scenario.expansionDimensions.z + scenario.expansionDimensions.x ), -repeatingTileSize.y / 2 * ( 
            scenario.expansionDimensions.w + scenario.expansionDimensions.y ), groundLayerWidget.transform.localPosition.z );
        
        // Scroll bounds pad the ground by 4.5 tiles wide and 6 tall, plus 2 more each way when
        // attacking.
        landScrollingBoundsWidget.transform.localScale = groundLayerWidget.transform.localScale + new Vector3( 
            repeatingTileSize.x * 4.5f, repeatingTileSize.y * 6, 0 );

        if ( scenario.playerIsAttacking ) {
            landScrollingBoundsWidget.transform.localScale += new Vector3( repeatingTileSize.x * 2, 
                repeatingTileSize.y * 2, 0 );
        }
        landScrollingBoundsWidget.transform.localPosition = groundLayerWidget.transform.localPosition;

        scenarioBoundaryWidget.transform.localScale = groundLayerWidget.transform.localScale + new Vector3( 
            repeatingTileSize.x * 20, repeatingTileSize.y * 20, 0 );

        // Extents are half the ground plus 2 per axis: 432x288 gives 218x146, with z 2.
        boxCollider.extents = groundLayerWidget.transform.localScale / 2f + Vector3.one * 2;
        boxCollider.center = groundLayerWidget.transform.localPosition;
    }
}
