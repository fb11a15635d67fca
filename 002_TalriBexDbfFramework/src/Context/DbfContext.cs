/*
 * Reads the DBF files in one directory and turns their records into objects, using a Relacao that
 * maps source columns to target property names. The constructor lists the files once.
 * ObterNomeArquivos and ObterCampos expose file names and column names. ObterDados reads every
 * record of the file named by Relacao.Origem, creates one T per record and sets each mapped
 * property through SetProperty. Both reading methods open and close the same DbfFile field, so one
 * call has to finish before another starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TalriBex.Dbf.Framework.Models;
using SocialExplorer.IO.FastDBF;

namespace TalriBex.Dbf.Framework.Context
{
    public class DbfContext
    {
        private readonly DbfFile _dbfFile;
        private readonly IEnumerable<string> _arquivos;

        public string TipoRegimeTributarioEmitente { get; }
        public bool PreencherEnderecoAtravesDaPesquisaDoCep { get; }
        public string RamoAtividade { get; }

        public DbfContext(string diretorioArquivos, string tipoRegimeTributarioEmitente, bool preencherEnderecoAtravesDaPesquisaDoCep, string ramoAtividade)
        {
            // Keeps each file whose lower-cased extension contains "dbf" and whose name does not
            // start with ".~". The list is built only here, so files added to the directory later
            // are not seen.
            _arquivos = Directory.GetFiles(diretorioArquivos).Where(d => Path.GetExtension(d).ToLower().Contains("dbf") && !Path.GetFileName(d).StartsWith(".~")).ToList();
            _dbfFile = new DbfFile(Encoding.UTF8);

            TipoRegimeTributarioEmitente = tipoRegimeTributarioEmitente;
            PreencherEnderecoAtravesDaPesquisaDoCep = preencherEnderecoAtravesDaPesquisaDoCep;
            RamoAtividade = ramoAtividade;
        }

        /// <summary>
        /// These extension-less names are the keys that ObterCampos and ObterDados match against,
        /// including Relacao.Origem.
        /// </summary>
        public IEnumerable<string> ObterNomeArquivos() => _arquivos.Select(Path.GetFileNameWithoutExtension).ToList();

        public IEnumerable<string> ObterCampos(string nomeArquivo)
        {
            try
            {
                // Looks the file up by its name without extension, the same form ObterNomeArquivos
                // returns.
                var caminhoArquivo = _arquivos.FirstOrDefault(a => Path.GetFileNameWithoutExtension(a) == nomeArquivo);
                _dbfFile.Open(caminhoArquivo, FileMode.Open);
                var dataRecord = new DbfRecord(_dbfFile.Header);
                var columns = new List<string>();

                for (var i = 0; i < dataRecord.ColumnCount; i++)
                    columns.Add(dataRecord.Column(i).Name.ToUpper());

                _dbfFile.Close();

                return columns;
            }
            catch (Exception e)
            {
                // Rethrows the failure as a plain Exception with the original message, carrying
                // the innermost exception as InnerException.
                throw new Exception(e.Message, e.GetBaseException());
            }
        }

        public IEnumerable<T> ObterDados<T>(Relacao relacao) where T : class, new()
        {
            // A missing mapping yields an empty sequence rather than an exception.
            if (relacao == null)
                return Enumerable.Empty<T>();

            var caminhoArquivo = _arquivos.FirstOrDefault(a => Path.GetFileNameWithoutExtension(a) == relacao.Origem);

            _dbfFile.Open(caminhoArquivo, FileMode.Open);
            var dataRecord = new DbfRecord(_dbfFile.Header);

            var dados = new List<T>();

            // Reads by record index up to the header's count, and stops early once Read reports no
            // record.
            for (long i = 0; i < _dbfFile.Header.RecordCount; i++)
            {
                if (!_dbfFile.Read(i, dataRecord))
                    break;

                var autObject = new T();
                foreach (var campo in relacao.RelacoesCampos)
                {
                    // Values are trimmed, so a padded DBF field such as "ABC   " arrives as "ABC".
                    var valor = dataRecord[campo.CampoOrigem].Trim();

                    // The property is found by a case-insensitive name match. A mapping with no
                    // matching property gives null, which SetProperty skips.
                    var property = autObject.GetType().GetProperties().FirstOrDefault(f =>
                        string.Equals(f.Name, campo.CampoDestino, StringComparison.CurrentCultureIgnoreCase));

                    SetProperty(property, autObject, valor);
                }

                dados.Add(autObject);
            }

            _dbfFile.Close();

            return dados;
        }

        /// <summary>
        /// Converts the text value according to the property's type code. Any exception during
        /// conversion or assignment is swallowed, leaving the property at its current value.
        /// </summary>
        private static void SetProperty<T>(PropertyInfo property, T obj, object value)
        {
            if (property == null)
                return;

            try
            {
                switch (Type.GetTypeCode(property.PropertyType))
                {
                    case TypeCode.Decimal:
                        // Dots become commas before parsing with the current culture. For example,
                        // "12.50" becomes "12,50", which a comma-decimal culture such as pt-BR
                        // reads as 12.5.
                        var e = value.ToString().Replace(".", ",");
                        property.SetValue(obj, decimal.Parse(e, CultureInfo.CurrentCulture));
                        break;
                    case TypeCode.Boolean:
                        property.SetValue(obj, Convert.ToBoolean(value));
                        break;
                    case TypeCode.DateTime:
                        DateTime d;
                        // Tries US order first, then Brazilian: "03/04/2020" becomes March 4 under
                        // en-US. If both parses fail, d stays default(DateTime) and that value is
                        // assigned.
                        if (!DateTime.TryParse(value.ToString(), new CultureInfo("en-US", true), DateTimeStyles.None, out d))
                            DateTime.TryParse(value.ToString(), new CultureInfo("pt-BR", true), DateTimeStyles.None, out d);

                        property.SetValue(obj, d);
                        break;
                    case TypeCode.Int32:
                        // Enums backed by int also report Int32, so they are parsed from a name or
                        // numeric string.
                        property.SetValue(obj, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, value.ToString()) : Convert.ToInt32(value));
                        break;
                    default:
                        // A generic property type is treated as a collection: Add is invoked on
                        // the existing instance, appending the value instead of replacing it.
                        if (property.PropertyType.IsGenericType)
                            property.PropertyType.GetMethod("Add").Invoke(property.GetValue(obj), new object[] { value });
                        else
                            property.SetValue(obj, Convert.ToString(value));

                        break;
                }
            }
            catch
            {
                return;
            }
        }
    }
}
