namespace NAppUpdate.Updater {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NAppUpdate.Updater.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на [{0}] {1}.
        /// </summary>
        internal static string Err {
            get {
                return ResourceManager.GetString("Err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] Exception: {1}.
        /// </summary>
        internal static string Err01 {
            get {
                return ResourceManager.GetString("Err01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось получить данные!.
        /// </summary>
        internal static string Err02 {
            get {
                return ResourceManager.GetString("Err02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пустые данные!.
        /// </summary>
        internal static string Err03 {
            get {
                return ResourceManager.GetString("Err03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0}] {1} успешно завершено..
        /// </summary>
        internal static string Info010 {
            get {
                return ResourceManager.GetString("Info010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось выполнить обновление. Выполнен откат изменений..
        /// </summary>
        internal static string Info011 {
            get {
                return ResourceManager.GetString("Info011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключение к серверу...
        /// </summary>
        internal static string Info020 {
            get {
                return ResourceManager.GetString("Info020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получено {0} элементов. Запуск процесса обновления....
        /// </summary>
        internal static string Info021 {
            get {
                return ResourceManager.GetString("Info021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидание завершения процесса с идентификатором {0}....
        /// </summary>
        internal static string Info030 {
            get {
                return ResourceManager.GetString("Info030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Процесс с идентификатором {0} не найден!.
        /// </summary>
        internal static string Info031 {
            get {
                return ResourceManager.GetString("Info031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление удачно завершено. Запуск обновленного приложения. Пожалуйста, подождите......
        /// </summary>
        internal static string Info05 {
            get {
                return ResourceManager.GetString("Info05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NAppUpdate.Updater завершает свою работу....
        /// </summary>
        internal static string Info06 {
            get {
                return ResourceManager.GetString("Info06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание резервных копий завершено. Запуск обновления....
        /// </summary>
        internal static string Info07 {
            get {
                return ResourceManager.GetString("Info07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление удачно завершено....
        /// </summary>
        internal static string Info08 {
            get {
                return ResourceManager.GetString("Info08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление удачно завершено.
        ///
        ///Для завершения работы NAppUpdate.Updater нажмите любую клавишу....
        /// </summary>
        internal static string Info09 {
            get {
                return ResourceManager.GetString("Info09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось выполнить обновление..
        /// </summary>
        internal static string Info10 {
            get {
                return ResourceManager.GetString("Info10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Процесс обновления успешно завершен. Выполнено обновление файлов приложения..
        /// </summary>
        internal static string Info11 {
            get {
                return ResourceManager.GetString("Info11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание резервных копий в папке &quot;{0}&quot;... .
        /// </summary>
        internal static string Info120 {
            get {
                return ResourceManager.GetString("Info120", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление временных папок &quot;{0}&quot;... .
        /// </summary>
        internal static string Info121 {
            get {
                return ResourceManager.GetString("Info121", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление параметров в реестре &quot;{0}&quot;... .
        /// </summary>
        internal static string Info122 {
            get {
                return ResourceManager.GetString("Info122", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОК.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для продолжения нажмите любую клавишу....
        /// </summary>
        internal static string PressAnyKey {
            get {
                return ResourceManager.GetString("PressAnyKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный процесс предназначен для локального запуска. Не запускайте его вручную..
        /// </summary>
        internal static string Usage {
            get {
                return ResourceManager.GetString("Usage", resourceCulture);
            }
        }
    }
}
