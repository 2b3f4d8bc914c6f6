/*
 * Declares what the analyser reads from a single part record. The model's UniqueReference is
 * matched against an analysis object's SchUniqueID when links are rebuilt after loading.
 */
namespace Alnevio.Platform.Analyser
{
    using Alnevio.Platform.Core;
    using System.Collections.Generic;

    public interface ICommonPartData
    {
        int? CalculateQuantity();
        string GetParametricParameterValueFromName(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, string parameterName);
        string GroupDesignators();

        string ComponentHash { get; }

        string Description { get; }

        string AlnevioID { get; }

        /// <summary>
        /// Designators is the only settable member here, so callers can rewrite it while every
        /// other value stays read-only through this interface.
        /// </summary>
        string Designators { get; set; }

        bool ExistsInVault { get; }

        bool MatchedInVault { get; }

        int? Quantity { get; }

        long? NumericalAlnevioID { get; }

        string UniqueReference { get; }
    }
}
