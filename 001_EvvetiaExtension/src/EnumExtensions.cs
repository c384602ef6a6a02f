/*
 * Reflection helpers that read DisplayAttribute, DescriptionAttribute and CustomAttribute from
 * type properties and enum members. Enum members are found either by name through
 * GetMember(value.ToString()) or by walking the enum's public static fields, which are its
 * declared members. ToEnumList and ToEnumListCustom turn those fields into EnumDescription or
 * EnumDescriptionWithCustom rows, and GetCustom looks a value up in such a list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Evvetia.Common.Infrastructure.Entities;

namespace Evvetia.Extension
{
    public static class EnumExtensions
    {
        public static List<DisplayAttribute> GetDisplayAttributes(this Type objectType)
        {
            var result = new List<DisplayAttribute>();

            //Retrieve all properties
            PropertyInfo[] props = objectType.GetProperties();

            foreach (var prop in props)
            {
                //Get all display attributes set for current property
                object[] attrs = prop.GetCustomAttributes(typeof(DisplayAttribute), true);

                // Only the first DisplayAttribute of each property is taken; properties without
                // one add nothing.
                for (int i = 0; i < attrs.Length; i++)
                {
                    DisplayAttribute da = (DisplayAttribute)attrs[i];
                    result.Add(da);
                    break;
                }
            }
            return result;
        }

        public static DisplayAttribute GetDisplayAttributes(this System.Enum value)
        {
            // A combined flags value or an undefined number has a ToString that names no member,
            // so the result is null.
            var memberInfo = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            if (memberInfo == null)
                return null;
            return memberInfo.GetCustomAttribute<DisplayAttribute>();
        }


        public static string GetFieldInfoDescription(this FieldInfo field)
        {
            return field.GetCustomAttributes(typeof(DescriptionAttribute), true)
                .Cast<DescriptionAttribute>()
                .Select(attrib => attrib.Description)
                .FirstOrDefault();
        }

        /// <summary>
        /// Получить основное описание перечения
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <typeparam name="tval"></typeparam>
        /// <param name="enumType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription<TEnum, tval>(this TEnum enumType, tval value)
            where tval : struct
        {
            // Each field value is unboxed to tval, so tval must be the enum type itself or its
            // underlying integral type; any other struct throws InvalidCastException. Returns null
            // when no field matches or the match has no DescriptionAttribute.
            return typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField)
                .Where(field => ((tval)field.GetValue(null)).Equals(value))
                .Select(field => field.GetFieldInfoDescription())
                .FirstOrDefault();
        }

        /// <summary>
        /// Получить основное описание перечения
        /// </summary>
        /// <param name="value"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum value, string delimiter = ", ")
        {
            // Splitting ToString on commas handles flag combinations: for Read | Write where only
            // Read has description "Reading", the result is "Reading, Write", since names lacking
            // a description fall back to themselves.
            var values = value.ToString().Split(',').Select(s => s.Trim());
            var type = value.GetType();
            return string.Join(
                delimiter,
                values.Select(
                    enumValue => type.GetMember(enumValue).FirstOrDefault()?.GetCustomAttribute<DescriptionAttribute>()
                        ?.Description ?? enumValue.ToString()));
        }

        /// <summary>
        /// Получить атрибут для этого перечения
        /// </summary>
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            var memberInfo = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            if (memberInfo == null)
                return null;
            return memberInfo.GetCustomAttribute<T>();
        }

        /// <summary>
        /// Получить список описаний для переченя
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static List<EnumDescription> ToEnumList(this Type enumType)
        {
            // Convert.ToInt64 widens any underlying integral type; Description is null for members
            // without DescriptionAttribute.
            return
                enumType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField)
                    .Select(field => new EnumDescription(Convert.ToInt64(field.GetValue(null)), field.GetFieldInfoDescription()))
                    .ToList();
        }

        /// <summary>
        /// Преобразовывает флаг енам, в енам
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="enumvalue">flag enum</param>
        /// <returns></returns>
        public static IEnumerable<TEnum> ParseFlagEnum<TEnum>(this TEnum enumvalue) where TEnum : struct, Enum
        {
            // Lazy: filtering runs on enumeration. Zero-valued members are excluded because
            // HasFlag is true for them on every value; composite members whose bits are all set
            // are included, so with A = 1, B = 2, AB = 3, value 3 yields A, B and AB.
            return
                 ((TEnum[])Enum.GetValues(typeof(TEnum)))
                    .Where(z => enumvalue.HasFlag(z) && Convert.ToInt32(z) != 0)
                    .Select(x => x);
        }

        public static List<EnumDescriptionWithCustom> ToEnumListCustom(this Type enumType)
        {
            return
                enumType.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField)
                    .Select(field => new EnumDescriptionWithCustom(
                        Convert.ToInt64(field.GetValue(null)),
                        field.GetFieldInfoDescription(),
                        GetFieldInfoCustom(field)))
                    .ToList();
        }

        private static object GetFieldInfoCustom(FieldInfo field)
        {
            return field.GetCustomAttributes(typeof(CustomAttribute), true)
                .Select(x => ((CustomAttribute)x).Item)
                .FirstOrDefault();
        }

        /// <summary>
        /// Получить поля Custom для енума
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public static object GetCustom<TEnum>(this TEnum item)
        {
            // Rebuilds the whole list on every call and compares through Convert.ToInt32; First
            // throws InvalidOperationException when no member has that value.
            return ToEnumListCustom(typeof(TEnum)).First(x => x.Value == Convert.ToInt32(item)).CustomItem;
        }
    }
}
