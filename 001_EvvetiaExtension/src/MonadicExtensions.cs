using System;
using System.Collections.Generic;
using System.Linq;

namespace Evvetia.Extension
{
	public static class MonadicExtensions
    {
	    public static T To<T>(this string text)
	    {
			try
			{
			if (string.IsNullOrEmpty(text))
				return default(T);

			if (typeof(T) == typeof(bool) || typeof(T) == typeof(bool?))
			{
				if (text.ToLower().Trim() == "true")
				{
					text = bool.TrueString;
				}
				else if (text.ToLower().Trim() == "false")
				{
					text = bool.FalseString;
				}
				else
				{
					//Если число = 1 - true
					text = ((int)Convert.ChangeType(text, typeof(int)) > 0) ? bool.TrueString : bool.FalseString;
				}
			}

			if (typeof(T).IsEnum)
				return (T)System.Enum.Parse(typeof(T), text);
			if (!typeof(T).IsInterface && typeof(T).IsGenericType)
			{
				var type = typeof(T).GetGenericArguments()[0];
				return (T)(To(text, type));
			}
			if (typeof(T) == typeof(Guid) && Guid.TryParse(text, out Guid guid))
			{
				return (T) Convert.ChangeType(guid, typeof(T));
			}
			return (T)Convert.ChangeType(text, typeof(T));
			}
			catch (Exception)
			{
				return default(T);
			}
		}

		static object To(this string text, Type type)
        {
            if (type.IsEnum)
                return System.Enum.Parse(type, text);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            return Convert.ChangeType(text, type);
        }

        /// <summary>
        /// Applies an evaluator function to the input object o, returning the value the evaluator generates.
        /// This operator cannot be used if the input object is null.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <typeparam name="TResult">The type of the object returned by the evaluator function.</typeparam>
        /// <param name="o">The input object.  Do not pass this method a null object or property value.</param>
        /// <param name="evaluator">A function that evaluates the input object o, and generates a new value.</param>
        /// <returns>
        /// The value returned by the evaluator function.
        /// </returns>
        public static TResult With<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator)
            where TInput : class
            where TResult : class
        {
            if (o != null)
                return evaluator(o);

            return null;
        }

        /// <summary>
        /// Applies an evaluator function to the input object o, returning the value the evaluator generates,
        /// or the failureValue.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <typeparam name="TResult">The type of the object returned by the evaluator function.</typeparam>
        /// <param name="o">The input object.  This method can be used even when the input object is null or the value of a
        /// property in the object chain returns null.</param>
        /// <param name="evaluator">A function that evaluates the input object o, and generates a new value.</param>
        /// <param name="failureValue">The value to be returned if the input object is null or any object in the chain returns null.</param>
        /// <returns>
        /// Returns the result of the evaluator function unless the input object, or any other object in the evaluator
        /// chain is null.  Returns the failureValue when that occurs.
        /// </returns>
        public static TResult Return<TInput, TResult>(this TInput o, Func<TInput, TResult> evaluator, TResult failureValue)
        where TInput : class
        {
            if (o != null)
                return evaluator(o);

            return failureValue;
        }

        /// <summary>
        /// Evaluates whether the input object o meets some condition, and returns that same object if it does.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="o">The input object.</param>
        /// <param name="evaluator">An evaluator function applied to the input object o that returns a boolean (true/false)
        /// value indicating whether or not the input object should be returned or not.</param>
        /// <returns>
        /// Returns the input object if the input object is not null and the evaluator function returns true for that object.
        /// Otherwise, returns null, but does not throw an exception.
        /// </returns>
        public static TInput If<TInput>(this TInput o, Func<TInput, bool> evaluator)
            where TInput : class
        {
            if (o != null)
                if (evaluator(o))
                    return o;
                else
                    return null;

            return null;
        }

        /// <summary>
        /// Evaluates the specified expression on the input object, returning the trueValue if the expression
        /// evaluates to true, or falseValue if it evaluates to false or the input object is null.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <typeparam name="TOutput">The type of the output object being returned.</typeparam>
        /// <param name="o">The input object.</param>
        /// <param name="expression">An expression evaluated on the input object o. This method returns the trueValue when
        /// this evaluates to true, and the falseValue when this expression evaluates to false or the input object is null.</param>
        /// <param name="trueValue">The value to return when the specified expression is true.</param>
        /// <param name="falseValue">The value to return when the specified expression is false or the input object is null.</param>
        /// <returns>
        /// Returns trueValue when the specified expression is true; otherwise, returns falseValue.
        /// </returns>
        public static TOutput IfThen<TInput, TOutput>(this TInput o, Func<TInput, bool> expression, TOutput trueValue, TOutput falseValue)
        where TInput : class
        {
            return (o != null && expression(o)) ? trueValue : falseValue;
        }

        /// <summary>
        /// Evaluates whether the input object o meets some condition, and returns that same object if it doesn't.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="o">The input object.</param>
        /// <param name="evaluator">An evaluator function applied to the input object o that returns a boolean (true/false)
        /// value indicating whether or not the input object should be returned or not.</param>
        /// <returns>
        /// Returns the input object if the input object is not null and the evaluator function returns false for that object.
        /// Otherwise, returns null, but does not throw an exception.
        /// </returns>
        public static TInput Unless<TInput>(this TInput o, Func<TInput, bool> evaluator)
            where TInput : class
        {
            if (o != null)
                if (!evaluator(o))
                    return o;
                else
                    return null;

            return null;
        }

        /// <summary>
        /// Calls the specified action for each item in the enumerable, so long as the action returns true.
        /// </summary>
        /// <typeparam name="TInput">The type of item contained by the enumerable.</typeparam>
        /// <param name="o">The enumerable o, a collection of items to perform the specified action on.</param>
        /// <param name="action">The action performed on each item of the enumerable that returns true or false, dictating
        /// whether we should continue enumerating through the remaining items.</param>
        public static void Do<TInput>(this IEnumerable<TInput> o, Func<TInput, bool> action)
        {
            if (o == null)
                return;
            foreach (var item in o)
            {
                //execute the action... if the action returns false,
                // break out, since we've been asked to stop looping.
                if (!action(item))
                    break;
            }
        }

        /// <summary>
        /// Calls the specified action for each item in the enumerable.
        /// </summary>
        /// <typeparam name="TInput">The type of item contained by the enumerable.</typeparam>
        /// <param name="o">The enumerable o, a collection of items to perform the specified action on.</param>
        /// <param name="action">The action performed on each item of the enumerable.</param>
        public static void Do<TInput>(this IEnumerable<TInput> o, Action<TInput> action)
        {
            if (o == null)
                return;
            foreach (var item in o)
            {
                action(item);
            }
        }

        public static string AsString(this bool type)
        {
            return type ? "Да" : "Нет";
        }

        /// <summary>
        /// f5 - Calls the specified function if the input object is not null, else returns null (does not throw exception).
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <typeparam name="TResult">The type of the result object returned from the specified function.</typeparam>
        /// <param name="input">The first object to be evaluated.</param>
        /// <param name="func">The function to invoke.  The function will only be invoked if the input object is not null.</param>
        /// <returns>
        /// Returns the result of the specified function if the input object is not null; otherwise, it returns null, but does
        /// not throw an exception.
        /// </returns>
        public static TResult Then<TInput, TResult>(this TInput input, Func<TInput, TResult> func)
        where TInput : class
        where TResult : class
        {
            if (input != null)
                return func(input);

            return null;
        }

        /// <summary>
        /// Execute an action if the input value is not null.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="input">
        /// The first object to be evaluated.
        /// </param>
        /// <param name="action">
        /// The action to perform.  The action will not be performed if the input object is null.
        /// </param>
        public static void If<TInput>(this TInput input, Action<TInput> action)
        where TInput : class
        {
            if (input == null)
                return;

            action(input);
        }

        /// <summary>
        /// Execute an action if the input value is null.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="input">
        /// The first object to be evaluated.
        /// </param>
        /// <param name="action">
        /// The action to perform.  The action will only be performed if the input value is null.
        /// </param>
        public static void Else<TInput>(this TInput input, Action action)
        where TInput : class
        {
            if (input == null)
                action();
        }

        /// <summary>
        /// F5 - Evaluate whether the input object is null.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="input">
        /// The input object to evaluate.
        /// </param>
        /// <returns>
        /// True is returned if the input object is null, else false is returned.
        /// </returns>
        public static bool Null<TInput>(this TInput input)
        where TInput : class
        {
            return (input == null);
        }

        /// <summary>
        /// F5 - Evaluate whether the input object is not null.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="input">
        /// The input object to evaluate.
        /// </param>
        /// <returns>
        /// True is returned if the input object is not null, else false is returned.
        /// </returns>
        public static bool NotNull<TInput>(this TInput input)
        where TInput : class
        {
            return (input != null);
        }

        /// <summary>
        /// F5 - Evaluate an expression on the input value, and return the result.
        /// </summary>
        /// <typeparam name="TInput">The type of the input object.</typeparam>
        /// <param name="input">The input object to evaluate.</param>
        /// <param name="func">The function to compute the value.</param>
        /// <param name="result">The result value to return if the input object is null.</param>
        /// <returns>The value of the specified function, or result if the input object is null.</returns>
        public static bool ComputExpression<TInput>(this TInput input, Func<TInput, bool> func, bool result)
        where TInput : class
        {
            if (input == null)
            {
                return result;
            }
            else
            {
                return func(input);
            }
        }

        /// <summary>
        /// Finds the first index of the given sequence that matches the predicate
        /// </summary>
        /// <typeparam name="T">Type of element in the sequence</typeparam>
        /// <param name="items">Sequence to consider</param>
        /// <param name="predicate">Predicate to satisfy</param>
        /// <returns>The first index in items where the predicate is satisfied</returns>
        /// <exception cref="ArgumentNullException">items or predicate is null</exception>
        public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            var currentIndex = 0;
            foreach (var item in items)
            {
                if (predicate(item))
                {
                    return currentIndex;
                }
                currentIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Finds the index of the first occurrence of the given element in a
        /// sequence.
        /// </summary>
        /// <typeparam name="T">Type of element in the sequence</typeparam>
        /// <param name="items">Sequence to search</param>
        /// <param name="item">Element to find.</param>
        /// <returns>The first index in the sequence which matches the specified
        /// element, of -1 if it is not found.</returns>
        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            return items.FindIndex(i => EqualityComparer<T>.Default.Equals(item, i));
        }
    }
}
