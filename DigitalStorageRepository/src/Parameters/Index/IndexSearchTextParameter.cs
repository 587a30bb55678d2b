/*
 * Parameter holder with a keyword and a SearcherParamType value, both behind plain properties.
 */
using StorageBaseEntities;
using System;

namespace DigitalStorageRepository.Parameters.Index
{
   public class IndexSearchTextParameter
   {
      #region Fields

      private String _keyword;
      public String Keyword
      {
         get { return _keyword; }
         set { _keyword = value; }
      }

      private SearcherParamType _searcherParamType;
      public SearcherParamType SearcherParamType
      {
         get { return _searcherParamType; }
         set { _searcherParamType = value; }
      }

      #endregion

      #region Constructor

      /// <summary>
      /// Keyword starts empty and the type starts at SearcherParamType.AND, set explicitly rather
      /// than left to the enum's default value.
      /// </summary>
      public IndexSearchTextParameter()
      {
         _keyword = String.Empty;
         _searcherParamType = SearcherParamType.AND;
      }

      #endregion
   }
}
