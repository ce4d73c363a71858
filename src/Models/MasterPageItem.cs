/*
 * Plain data for one list entry: a numeric id, title, icon string and a Type value.
 */
using System;

namespace birthData.Models
{
    class MasterPageItem
    {
        public int id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public Type TargetType { get; set; }
    }
}
