/*
 * Checks the structural, Morison and WADAM model files and the response reconstruction files a
 * project refers to, each method returning a ValidationResult. Checks run in a fixed order and the
 * method returns at the first failure, so a filename is checked for spaces and a superelement
 * number before the file is looked up on disk. The file is read only after it is known to exist.
 * When a check does not apply, such as response reconstruction being switched off, the method
 * returns Passed with empty messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using SesamWindModel;

namespace SesamWindManager.Validation
{
	/// <summary>
	/// Input file check mainly checks for file existence and card existence.
	/// </summary>
	public class ModelFileValidator
	{
		// Any SIF file in our "Model files" section that contain a card in this list will generate a warning.
		private static readonly List<string> CardNamesThatShouldNotBeInAStructureFile = new List<string>
		{
			"BGRAV", "BNLOAD", "BNDISPL", "BNTEMP", "BNACCLO", "BNWALO", "BNLOAX", "BEUSLO", "BEUVLO", "BELLO2", "BELOAD1", "BEWALO1", "BELLAX", "BEISTE", "BNINCO"
		};

		/// <summary>
		/// Skipped entirely when no Morison file is in use. Otherwise both filenames must give
		/// valid superelement numbers, must differ ignoring case, and must carry different numbers.
		/// For example, structure number 1 and Morison number 1 fail even when the names differ.
		/// </summary>
		public ValidationResult ValidateMorisonModelFile(bool useMorisonModelFile, string projectPath, string structureModelFileName, string morisonModelFileName)
		{
			if (!useMorisonModelFile)
			{
				return ValidationResult.Passed();
			}

			if (string.IsNullOrEmpty(morisonModelFileName))
			{
				return ValidationResult.Failed("Morison model file is not defined.");
			}

			// Trimming first means only inner spaces fail, not leading or trailing ones.
			if (morisonModelFileName.Trim().Contains(Characters.Space))
			{
				return ValidationResult.Failed("The filename cannot contain spaces.", $"Morison model filename '{morisonModelFileName}' is not allowed to contain spaces.");
			}

			// The number taken from the filename is used twice: against the structure file's
			// number and against the IDENT card read from the file.
			int morisonSuperelementNumber = FileNames.GetStructureFilePrefixAndNumber(morisonModelFileName).number;
			if (!DomainValidation.IsValidSuperelementNumber(morisonSuperelementNumber))
			{
				return ValidationResult.Failed("Morison model filename must include the superelement number.");
			}

			// The structure filename is parsed here too because the comparison further down needs
			// its number.
			int structureSuperelementNumber = FileNames.GetStructureFilePrefixAndNumber(structureModelFileName).number;
			if (!DomainValidation.IsValidSuperelementNumber(structureSuperelementNumber))
			{
				return ValidationResult.Failed("Structure model filename must include the superelement number.");
			}


			if (string.Compare(structureModelFileName, morisonModelFileName, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return ValidationResult.Failed("Morison model file and Structure model are same.", $"Morison model file '{morisonModelFileName}' should be a different file than the structural model file '{structureModelFileName}'.");
			}

			if (structureSuperelementNumber == morisonSuperelementNumber)
			{
				return ValidationResult.Failed("Structural and Morison model files must have different superelement numbers.");
			}

			// If the Morison filename is itself a rooted path, Path.Combine ignores projectPath.
			string fullPathToFile = Path.Combine(projectPath, morisonModelFileName);
			if (!File.Exists(fullPathToFile))
			{
				return ValidationResult.Failed("The file does not exist.", $"Morison model file '{morisonModelFileName}' does not exist.");
			}



			if (!Cards.IdentCardMatchesSuperelementTypeNumber(Cards.ReadCardsFromFile(fullPathToFile), morisonSuperelementNumber))
			{
				return ValidationResult.Failed("Superelement type number in IDENT does not match the filename.",
					$"{MessageWithoutPeriod("Superelement type number in IDENT does not match the filename.")} '{morisonModelFileName}'.");
			}

			return ValidationResult.Passed();
		}


		public static ValidationResult ValidateWadamModelFile(SesamWindExtensionSetUp model, string projectPath)
		{
			string message = string.Empty;
			// Comparing with true makes a null ProjectSettings, a null AnalysisMethod and a false
			// flag all count as disabled, so the check passes.
			if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true)
			{
				return ValidationResult.Passed();
			}

			// With no precompute folder set, nothing is looked up and the method passes.
			if (!string.IsNullOrEmpty(model.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath))
			{
				// The WADAM file must have the fixed name WADAM1.FEM inside the precompute folder,
				// which is resolved under the project path.
				string wadamModelFileFullPath = Path.Combine(projectPath, model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath, "WADAM1.FEM");
				if (!File.Exists(wadamModelFileFullPath))
				{
					message += $"File does not exist '{wadamModelFileFullPath}'.{Environment.NewLine}";
				}
			}

			if (!string.IsNullOrEmpty(message))
			{
				return ValidationResult.Failed(message.RemoveFromEndOfString(Environment.NewLine));
			}

			return ValidationResult.Passed();

		}

		/// <summary>
		/// Validate response reconstruction files in the project folder. The content of the files are not checked.
		/// </summary>
		public static ValidationResult ValidateResponseReconstructionFiles(SesamWindExtensionSetUp model, string projectPath)
		{
			if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true)
			{
				return ValidationResult.Passed();
			}

			// Only the first item of the returned tuple, the error text, is used here.
			var errorMessage = PrecomputeFiles.GetPrecomputedUnitResponseFilesAndMessages(model, projectPath, string.Empty).Item1;
			if (!string.IsNullOrEmpty(errorMessage))
			{
				return ValidationResult.Failed(errorMessage.RemoveFromEndOfString(Environment.NewLine));
			}

			return ValidationResult.Passed();
		}

		/// <summary>
		/// The workflow defaults to SuperelementSequential, so callers that omit it always require
		/// a structure filename.
		/// </summary>
		public static ValidationResult ValidateStructureModelFile(string projectPath, string structureModelFileName, StructureType structureType, WorkflowType workflowType = WorkflowType.SuperelementSequential)
		{
			// In the integrated workflow the structure file is optional; a name that is given is
			// still checked in full.
			if (workflowType == WorkflowType.IntegratedDirectResults && string.IsNullOrEmpty(structureModelFileName))
			{
				return ValidationResult.Passed();
			}

			if (string.IsNullOrEmpty(structureModelFileName))
			{
				return ValidationResult.Failed("Structure model file is not defined.");
			}

			if (structureModelFileName.Trim().Contains(Characters.Space))
			{
				return ValidationResult.Failed("The filename cannot contain spaces.", $"Structural model filename '{structureModelFileName}' is not allowed to contain spaces.");
			}

			int superelementNumber = FileNames.GetStructureFilePrefixAndNumber(structureModelFileName).number;
			if (!DomainValidation.IsValidSuperelementNumber(superelementNumber))
			{
				return ValidationResult.Failed("Structure model filename must include the superelement number.");
			}

			// A fixed structure must use superelement number 1. Any other number fails here,
			// before the file is looked up.
			if (structureType == StructureType.Fixed && superelementNumber != 1)
			{
				return ValidationResult.Failed("The filename must end with '_T1.FEM'", $"Structural model filename '{structureModelFileName}' must end with '_T1.FEM'.");
			}

			string fullPathToFile = Path.Combine(projectPath, structureModelFileName);
			if (!File.Exists(fullPathToFile))
			{
				return ValidationResult.Failed("The file does not exist.", $"Structure model file '{structureModelFileName}' does not exist.");
			}

			// Cards are read once and shared by the IDENT, load card and units checks below.
			List<ISifData> cards = Cards.ReadCardsFromFile(fullPathToFile);

			if (!Cards.IdentCardMatchesSuperelementTypeNumber(cards, superelementNumber))
			{
				return ValidationResult.Failed("Superelement type number in IDENT does not match the filename.",
					$"{MessageWithoutPeriod("Superelement type number in IDENT does not match the filename.")} '{structureModelFileName}'.");
			}

			// Load cards are reported as a warning: the result is Passed but carries a message.
			// Returning here means the SI units check below is not run for such a file.
			if (structureType == StructureType.Fixed)
			{
				(bool found, List<string> cardIDs) findings = Cards.HasCards(cards, CardNamesThatShouldNotBeInAStructureFile);
				if (findings.found)
				{
					string cardsFound = string.Empty;
					foreach (string cardId in findings.cardIDs)
					{
						// Each card ID gets a leading space and quotes. For example, BGRAV and
						// BNLOAD give "File contains 'BGRAV' 'BNLOAD'. Load cards ...".
						cardsFound += $" '{cardId}'";
					}

					string wholeMessage = $"File contains{cardsFound}. Load cards in the structural model file are not supported in Sesam Wind Manager.";
					return ValidationResult.Passed(wholeMessage, $"{wholeMessage} '{structureModelFileName}'.");
				}
			}

			if (!Cards.UnitsCardMatchesInternationalUnitsSystem(cards))
			{
				return ValidationResult.Failed("Structural model is not in SI units.");
			}

			return ValidationResult.Passed();
		}

		/// <summary>
		/// Used to build detailed messages that append a quoted filename and end with a single
		/// period. Replace removes every period in the text, not just the last one. The LastIndexOf
		/// test only returns the text unchanged when it contains no period.
		/// </summary>
		private static string MessageWithoutPeriod(string message)
		{
			if (message.LastIndexOf(Characters.Period, StringComparison.Ordinal) == -1)
			{
				return message;
			}

			return message.Replace(Characters.Period, string.Empty);
		}
	}
}
