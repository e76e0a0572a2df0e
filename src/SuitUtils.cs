/*
 * Looks up a suit's sprite names by its suit_name in the decoration models, and keeps the model
 * list after the first call.
 */
using System.Collections.Generic;

public class SuitUtils
{
    private static List<DecorationModel> _decorationModels;

    public static string GetSuitName(string rewardName)
    {
        if (_decorationModels == null)
        {
            _decorationModels = Singleton<ModelManager>.Instance.GetDecorationModel;
        }

        // A linear search that returns the first match, or an empty string when nothing matches.
        // GetDressedSuitName works the same way but returns suit_dressed_name.
        foreach (var model in _decorationModels)
        {
            if (model.suit_name == rewardName)
            {
                return model.suit_sprite_name;
            }
        }
        return string.Empty;
    }

    public static string GetDressedSuitName(string rewardName)
    {
        if (_decorationModels == null)
        {
            _decorationModels = Singleton<ModelManager>.Instance.GetDecorationModel;
        }

        foreach (var model in _decorationModels)
        {
            if (model.suit_name == rewardName)
            {
                return model.suit_dressed_name;
            }
        }
        return string.Empty;
    }
}
