/*
 * Takes a persistent pooled copy of a UI spell prefab, makes it follow the given transform and
 * moves it to the given layer before returning it.
 */
using UnityEngine;

public static class UISpellFactory
{
    #region Helpers

    public static UISpell GetUISpell(UISpell spell, Transform followTransform, int layer)
    {
        UISpell newSpell = GameObjectFactory.GetObjectInstance(spell.gameObject, true).GetComponent<UISpell>();
        newSpell.SetFollowTransform(followTransform);
        newSpell.UpdateLayer(layer);

        return newSpell;
    }
    #endregion
}
