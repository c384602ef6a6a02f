namespace Evvetia.Voice.Client.Core.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Waves {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Waves() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evvetia.Voice.Client.Core.Resources.Waves", typeof(Waves).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] Melody1 {
            get {
                object obj = ResourceManager.GetObject("Melody1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] Melody2 {
            get {
                object obj = ResourceManager.GetObject("Melody2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] Melody3 {
            get {
                object obj = ResourceManager.GetObject("Melody3", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Question_1 {
            get {
                return ResourceManager.GetStream("Question_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Question_2 {
            get {
                return ResourceManager.GetStream("Question_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Question_3 {
            get {
                return ResourceManager.GetStream("Question_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Question_4 {
            get {
                return ResourceManager.GetStream("Question_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Question_5 {
            get {
                return ResourceManager.GetStream("Question_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream start {
            get {
                return ResourceManager.GetStream("start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Start_speaking_please {
            get {
                return ResourceManager.GetStream("Start_speaking_please", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Task_N1 {
            get {
                return ResourceManager.GetStream("Task_N1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Task_N2 {
            get {
                return ResourceManager.GetStream("Task_N2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Task_N3 {
            get {
                return ResourceManager.GetStream("Task_N3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Task_N4 {
            get {
                return ResourceManager.GetStream("Task_N4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.IO.UnmanagedMemoryStream.
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream Test_is_over {
            get {
                return ResourceManager.GetStream("Test_is_over", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] TestRecord1 {
            get {
                object obj = ResourceManager.GetObject("TestRecord1", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] TestRecord2 {
            get {
                object obj = ResourceManager.GetObject("TestRecord2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] TestRecord3 {
            get {
                object obj = ResourceManager.GetObject("TestRecord3", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
