/*
 * Holds one file attached to an animal record: two name strings, a string content field, the raw
 * bytes, a flag saying whether it is an image, and a creation date. Each reference property starts
 * as an empty string or an empty array, and its setter throws ArgumentNullException on null.
 * Readers therefore never get null back, even though the members carry NullGuard's AllowNull
 * marks. An attachment object is ready to use as soon as it is constructed, with no field to fill
 * first.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    using System;
    #region AnexoAnimalDto

    public class AnexoAnimalDto
    {
        [AllowNull]
        public string FileName {
            [return: AllowNull]
            get { return _fileName; }
            set
            {
                // A null assignment throws before the field is touched, so the previous value
                // stays in place and the getter keeps returning a non-null value.
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnexoAnimalDto::FileName()' to null.");
                _fileName = value;
            }
        }

        [AllowNull]
        public string NomeArquivo
        {
            [return: AllowNull]
            get { return _nomeArquivo; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnexoAnimalDto::NomeArquivo()' to null.");
                _nomeArquivo = value;
            }
        }

        [AllowNull]
        public string Arquivo
        {
            [return: AllowNull]
            get { return _arquivo; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.AnexoAnimalDto::Arquivo()' to null.");
                _arquivo = value;
            }
        }

        [AllowNull]
        public byte[] Image
        {
            [return: AllowNull]
            get { return _image; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value",
                        "[NullGuard] Cannot set the value of property 'System.Byte[] MelriRa.Application.Main.Dto.Cadastros.Animais.AnexoAnimalDto::Image()' to null.");
                _image = value;
            }
        }

        public bool IsImage { get; set; }

        /// <summary>
        /// Starts at DateTime.MinValue rather than the current time, so a freshly built attachment
        /// has no real creation date until one is assigned.
        /// </summary>
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;

        private string _fileName = string.Empty;
        private string _nomeArquivo = string.Empty;
        private string _arquivo = string.Empty;
        /// <summary>
        /// Starting with an empty array instead of null lets code read Image.Length or iterate the
        /// bytes with no null check; an empty array also fits an attachment with IsImage false.
        /// </summary>
        private byte[] _image = new byte[] {};
    }

    #endregion
}
