/*
 * Generic model that carries a payload either as a list in Items or as a single value in Item. It
 * also has the Description, Theme, Id and ModelType it inherits, and every setter raises
 * PropertyChanged.
 */
using System.Collections.Generic;

namespace BelroVio.Sdk.Models.Base
{
    public class ApiWrapper<TParameter> : BaseWrapper
    {
        #region Properties

        private List<TParameter> _items;
        private TParameter _item;

        public List<TParameter> Items
        {
            get => _items;
            set => SetProperty(ref _items, value, nameof(Items));
        }

        public TParameter Item
        {
            get => _item;
            set => SetProperty(ref _item, value, nameof(Item));
        }
        #endregion
    }
}
