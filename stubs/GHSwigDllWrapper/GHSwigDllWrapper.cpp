// Stand-in for the native library GHSwigDllWrapper, the Bladed results reader that 019_com
// (ResultsApi, Run, Group, Variable and the VectorOf* containers) calls through
// GHSwigDllWrapperPINVOKE. It exports only the entry points of the read path; the other entry
// points 019 declares are not written here and fail with EntryPointNotFoundException if called.
//
// What it reads, from the run directory:
//   <run>.%NN  text header of output group NN, one keyword per line, values separated by blanks
//              or tabs, text in single quotes:
//                FORMAT  R*4 | R*8 | I*4           data type of the binary file
//                NDIMENS 2 | 3                     2: 1D variables, 3: 2D variables
//                DIMENS  nvars [nsecondary] npoints
//                GENLAB  'group name'
//                VARIAB  'name 1' 'name 2' ...
//                VARUNIT unit1 unit2 ...
//                then one axis block per axis after the variables, in DIMENS order
//                (for NDIMENS 3 the secondary axis first, then the primary axis):
//                AXISLAB 'label'  AXIUNIT unit  AXIMETH 2 (MIN start, STEP step)
//                                              or AXIMETH 3 (AXIVAL v1 v2 ...)
//                                              or AXITICK 'label 1' 'label 2' ...
//   <run>.$NN  binary data, little endian, in DIMENS order with the variable index fastest,
//              then the secondary axis, then the primary axis.
//   <run>.$TE  termination file, <run>.$ME message file, <run>.$VE verification file.
//   <run>.$PJ  project file; a line "CALCULATION n" gives the CalculationType number.
// A run is a name with at least one .%NN header in the directory.
#include <algorithm>
#include <cctype>
#include <cmath>
#include <cstdint>
#include <cstdlib>
#include <cstring>
#include <filesystem>
#include <fstream>
#include <functional>
#include <memory>
#include <regex>
#include <set>
#include <sstream>
#include <stdexcept>
#include <string>
#include <vector>

namespace fs = std::filesystem;

#define EXPORT extern "C" __attribute__((visibility("default")))

namespace {

typedef void (*ExceptionCallback)(const char *);
ExceptionCallback exceptionCallback = nullptr;

// Hands the error to the managed side, which holds it as the pending exception of the call.
void raise(const std::string &message) {
  if (exceptionCallback) exceptionCallback(message.c_str());
}

char *dup(const std::string &s) { return strdup(s.c_str()); }

struct Axis {
  std::string label, unit;
  int method = 0;
  double min = 0, step = 0;
  std::vector<double> values;
  std::vector<std::string> ticks;
};

struct GroupData {
  std::string name, headerPath, dataPath, format;
  unsigned number = 0;
  int ndimens = 2;
  size_t nvars = 0, nsecondary = 1, npoints = 0;
  std::vector<std::string> variables, units;
  Axis primary, secondary;
  bool loaded = false;
  std::vector<double> data;

  // Reads the binary file once; every value is kept as double, which holds R*4 and I*4 exactly.
  void Load() {
    if (loaded) return;
    size_t width = format == "R*8" ? 8 : 4;
    size_t count = nvars * nsecondary * npoints;
    std::ifstream in(dataPath, std::ios::binary);
    if (!in) throw std::runtime_error("Cannot open data file '" + dataPath + "'");
    std::vector<char> bytes(count * width);
    in.read(bytes.data(), (std::streamsize)bytes.size());
    if ((size_t)in.gcount() != bytes.size())
      throw std::runtime_error("Data file '" + dataPath + "' holds fewer values than its header declares");
    data.resize(count);
    for (size_t i = 0; i < count; ++i) {
      const char *p = bytes.data() + i * width;
      if (format == "R*4") { float v; memcpy(&v, p, 4); data[i] = v; }
      else if (format == "R*8") { double v; memcpy(&v, p, 8); data[i] = v; }
      else { int32_t v; memcpy(&v, p, 4); data[i] = v; }
    }
    loaded = true;
  }

  double At(size_t var, size_t sec, size_t point) const {
    return data[(point * nsecondary + sec) * nvars + var];
  }

  double Length() const { return primary.method == 2 ? npoints * primary.step : 0.0; }
};

struct VarData {
  std::shared_ptr<GroupData> group;
  size_t index = 0;
};

struct RunData {
  std::string directory, name;
  bool groupsLoaded = false;
  std::vector<std::shared_ptr<GroupData>> groups;

  std::string FilePath(const std::string &extension) const {
    return (fs::path(directory) / (name + "." + extension)).string();
  }
};

typedef std::shared_ptr<RunData> RunPtr;
typedef std::shared_ptr<GroupData> GroupPtr;
typedef std::shared_ptr<VarData> VarPtr;

// Splits a header value into words; text in single quotes is one word.
std::vector<std::string> Words(const std::string &s) {
  std::vector<std::string> words;
  size_t i = 0;
  while (i < s.size()) {
    if (isspace((unsigned char)s[i])) { ++i; continue; }
    if (s[i] == '\'') {
      size_t end = s.find('\'', i + 1);
      if (end == std::string::npos) end = s.size();
      words.push_back(s.substr(i + 1, end - i - 1));
      i = end + 1;
    } else {
      size_t end = i;
      while (end < s.size() && !isspace((unsigned char)s[end])) ++end;
      words.push_back(s.substr(i, end - i));
      i = end;
    }
  }
  return words;
}

GroupPtr ReadHeader(const fs::path &headerPath, unsigned number) {
  std::ifstream in(headerPath);
  if (!in) throw std::runtime_error("Cannot open header file '" + headerPath.string() + "'");
  auto g = std::make_shared<GroupData>();
  g->headerPath = headerPath.string();
  fs::path dataPath = headerPath;
  std::string ext = headerPath.extension().string();
  dataPath.replace_extension(".$" + ext.substr(2));
  g->dataPath = dataPath.string();
  g->number = number;
  std::vector<Axis> axes;
  std::string line;
  while (std::getline(in, line)) {
    if (!line.empty() && line.back() == '\r') line.pop_back();
    std::istringstream ls(line);
    std::string key;
    if (!(ls >> key)) continue;
    std::string rest;
    std::getline(ls, rest);
    std::vector<std::string> w = Words(rest);
    if (key == "FORMAT" && !w.empty()) g->format = w[0];
    else if (key == "NDIMENS" && !w.empty()) g->ndimens = std::stoi(w[0]);
    else if (key == "DIMENS") {
      std::vector<size_t> d;
      for (auto &x : w) d.push_back(std::stoul(x));
      if (d.size() == 2) { g->nvars = d[0]; g->npoints = d[1]; }
      else if (d.size() == 3) { g->nvars = d[0]; g->nsecondary = d[1]; g->npoints = d[2]; }
    }
    else if (key == "GENLAB" && !w.empty()) g->name = w[0];
    else if (key == "VARIAB") g->variables = w;
    else if (key == "VARUNIT") g->units = w;
    else if (key == "AXISLAB") { axes.emplace_back(); axes.back().label = w.empty() ? "" : w[0]; }
    else if (!axes.empty()) {
      Axis &a = axes.back();
      if (key == "AXIUNIT" && !w.empty()) a.unit = w[0];
      else if (key == "AXIMETH" && !w.empty()) a.method = std::stoi(w[0]);
      else if (key == "MIN" && !w.empty()) a.min = std::stod(w[0]);
      else if (key == "STEP" && !w.empty()) a.step = std::stod(w[0]);
      else if (key == "AXIVAL") for (auto &x : w) a.values.push_back(std::stod(x));
      else if (key == "AXITICK") a.ticks = w;
    }
  }
  if (g->format != "R*4" && g->format != "R*8" && g->format != "I*4")
    throw std::runtime_error("Header '" + g->headerPath + "' names an unsupported data format '" + g->format + "'");
  if (g->variables.size() != g->nvars)
    throw std::runtime_error("Header '" + g->headerPath + "' names " + std::to_string(g->variables.size()) +
                             " variables but DIMENS declares " + std::to_string(g->nvars));
  if (g->ndimens == 3) {
    if (axes.size() < 2) throw std::runtime_error("Header '" + g->headerPath + "' lacks an axis");
    g->secondary = axes[0];
    g->primary = axes[1];
  } else {
    if (axes.empty()) throw std::runtime_error("Header '" + g->headerPath + "' lacks an axis");
    g->primary = axes[0];
  }
  return g;
}

// The group number of a header extension ".%NN", or -1 when the extension is not one.
int HeaderNumber(const std::string &ext) {
  if (ext.size() < 3 || ext[0] != '.' || ext[1] != '%') return -1;
  for (size_t i = 2; i < ext.size(); ++i)
    if (!isdigit((unsigned char)ext[i])) return -1;
  return std::stoi(ext.substr(2));
}

void LoadGroups(RunData &run) {
  if (run.groupsLoaded) return;
  std::vector<std::pair<int, fs::path>> headers;
  for (auto &e : fs::directory_iterator(run.directory)) {
    if (!e.is_regular_file() || e.path().stem().string() != run.name) continue;
    int n = HeaderNumber(e.path().extension().string());
    if (n >= 0) headers.emplace_back(n, e.path());
  }
  std::sort(headers.begin(), headers.end());
  for (auto &h : headers) run.groups.push_back(ReadHeader(h.second, (unsigned)h.first));
  run.groupsLoaded = true;
}

std::set<std::string> RunNamesIn(const fs::path &dir) {
  std::set<std::string> names;
  std::error_code ec;
  for (auto &e : fs::directory_iterator(dir, ec))
    if (e.is_regular_file() && HeaderNumber(e.path().extension().string()) >= 0)
      names.insert(e.path().stem().string());
  return names;
}

// Runs under the root, directory by directory in path order. Scope 1 (RootDirectoryOnly)
// looks at the root only; 0 (RecursiveSearch) also at every subdirectory.
std::vector<RunPtr> FindRuns(const std::string &root, int scope, const std::function<bool(const std::string &)> &match) {
  std::vector<fs::path> dirs{fs::path(root)};
  if (scope == 0) {
    std::error_code ec;
    for (auto it = fs::recursive_directory_iterator(root, ec); !ec && it != fs::recursive_directory_iterator(); it.increment(ec))
      if (it->is_directory()) dirs.push_back(it->path());
    std::sort(dirs.begin() + 1, dirs.end());
  }
  std::vector<RunPtr> runs;
  for (auto &d : dirs)
    for (auto &n : RunNamesIn(d))
      if (match(n)) {
        auto r = std::make_shared<RunData>();
        r->directory = d.string();
        r->name = n;
        runs.push_back(r);
      }
  return runs;
}

std::string ReadText(const std::string &path) {
  std::ifstream in(path, std::ios::binary);
  if (!in) return "";
  std::ostringstream s;
  s << in.rdbuf();
  return s.str();
}

// CompletionState numbers: -1 Unknown, 0 InProgress, 1 CompletedNormally, 2 Terminated,
// 3 Errored, 4 Aborted. Without a termination file the run is still in progress.
int CompletionState(const RunData &run) {
  std::string path = run.FilePath("$TE");
  if (!fs::exists(path)) return 0;
  std::string text = ReadText(path);
  std::transform(text.begin(), text.end(), text.begin(), [](unsigned char c) { return (char)tolower(c); });
  if (text.find("completed normally") != std::string::npos) return 1;
  if (text.find("abort") != std::string::npos) return 4;
  if (text.find("error") != std::string::npos) return 3;
  if (text.find("terminated") != std::string::npos) return 2;
  return -1;
}

struct Iterator {
  std::vector<RunPtr> runs;
  size_t next = 0;
};

template <typename T> T &Obj(void *p) { return **static_cast<std::shared_ptr<T> *>(p); }

// Finds the variable by name in the groups of the run, in group number order; null if absent.
VarPtr FindVariable(RunData &run, const std::string &name) {
  LoadGroups(run);
  for (auto &g : run.groups)
    for (size_t i = 0; i < g->variables.size(); ++i)
      if (g->variables[i] == name) {
        auto v = std::make_shared<VarData>();
        v->group = g;
        v->index = i;
        return v;
      }
  return nullptr;
}

// A typed variable of the requested dimension and format, or an error when the variable is of
// another kind.
void *Typed(const VarPtr &v, int ndimens, const char *format, const char *what) {
  if (!v) return nullptr;
  if (v->group->ndimens != ndimens || v->group->format != format) {
    raise("Variable '" + v->group->variables[v->index] + "' is not a " + what + " variable");
    return nullptr;
  }
  return new VarPtr(v);
}

std::vector<double> Series(VarData &v, size_t sec) {
  GroupData &g = *v.group;
  g.Load();
  std::vector<double> s(g.npoints);
  for (size_t p = 0; p < g.npoints; ++p) s[p] = g.At(v.index, sec, p);
  return s;
}

size_t SecondaryIndex(VarData &v, unsigned index) {
  if (index >= v.group->nsecondary)
    throw std::out_of_range("Secondary axis index " + std::to_string(index) + " is out of range");
  return index;
}

size_t SecondaryIndex(VarData &v, double value) {
  const Axis &a = v.group->secondary;
  for (size_t i = 0; i < v.group->nsecondary; ++i) {
    double x = a.method == 2 ? a.min + i * a.step : (i < a.values.size() ? a.values[i] : NAN);
    if (std::fabs(x - value) <= 1e-9 * std::max(1.0, std::fabs(value))) return i;
  }
  throw std::out_of_range("The secondary axis has no value " + std::to_string(value));
}

size_t SecondaryIndex(VarData &v, const char *label) {
  const Axis &a = v.group->secondary;
  for (size_t i = 0; i < a.ticks.size(); ++i)
    if (a.ticks[i] == label) return i;
  throw std::out_of_range(std::string("The secondary axis has no label '") + label + "'");
}

double Mean(const std::vector<double> &s) {
  double sum = 0;
  for (double x : s) sum += x;
  return s.empty() ? 0.0 : sum / s.size();
}

template <typename T> T Max(const std::vector<double> &s) {
  if (s.empty()) throw std::runtime_error("The variable has no data");
  return (T)*std::max_element(s.begin(), s.end());
}

template <typename T> T Min(const std::vector<double> &s) {
  if (s.empty()) throw std::runtime_error("The variable has no data");
  return (T)*std::min_element(s.begin(), s.end());
}

template <typename T> std::vector<T> *Copy(const std::vector<double> &s) {
  return new std::vector<T>(s.begin(), s.end());
}

// An independent variable (axis) of a 2D variable, held as its numeric values: id 0 is the
// primary axis, 1 the secondary; AXIMETH 2 gives MIN + i * STEP, AXIMETH 3 the AXIVAL values.
std::vector<double> *AxisValues(VarData &v, int id) {
  const GroupData &g = *v.group;
  const Axis &a = id == 0 ? g.primary : g.secondary;
  if (a.method != 2) return new std::vector<double>(a.values);
  auto values = new std::vector<double>(id == 0 ? g.npoints : g.nsecondary);
  for (size_t i = 0; i < values->size(); ++i) (*values)[i] = a.min + i * a.step;
  return values;
}

template <typename T> T ItemAt(const std::vector<T> &v, int index) {
  if (index < 0 || (size_t)index >= v.size()) throw std::out_of_range("index");
  return v[(size_t)index];
}

} // namespace

// Every entry point catches what it throws and reports it through the callback, returning a
// zero value; the managed wrapper then throws the pending exception.
#define GUARD(body, fallback) try { body } catch (const std::exception &e) { raise(e.what()); return fallback; }

EXPORT void SWIGRegisterExceptionCallback_GHSwigDllWrapper(ExceptionCallback callback) { exceptionCallback = callback; }

// ResultsApi
EXPORT void *ResultsApi_GetRun(const char *directory, const char *runName) {
  GUARD({
    if (!fs::is_directory(directory) || !RunNamesIn(directory).count(runName)) return nullptr;
    auto r = std::make_shared<RunData>();
    r->directory = directory;
    r->name = runName;
    return new RunPtr(r);
  }, nullptr)
}

static void *RunsVector(const std::string &root, int scope, const std::function<bool(const std::string &)> &match) {
  GUARD({ return new std::vector<RunPtr>(FindRuns(root, scope, match)); }, nullptr)
}

static bool Any(const std::string &) { return true; }

EXPORT void *ResultsApi_GetRuns__SWIG_0(const char *root, int scope) { return RunsVector(root, scope, Any); }
EXPORT void *ResultsApi_GetRuns__SWIG_1(const char *root) { return RunsVector(root, 0, Any); }
EXPORT void *ResultsApi_GetRunsMatchingName__SWIG_0(const char *root, const char *name, int scope) {
  std::string n = name;
  return RunsVector(root, scope, [n](const std::string &s) { return s == n; });
}
EXPORT void *ResultsApi_GetRunsMatchingName__SWIG_1(const char *root, const char *name) {
  return ResultsApi_GetRunsMatchingName__SWIG_0(root, name, 0);
}
EXPORT void *ResultsApi_GetRunsMatchingNameRegex__SWIG_0(const char *root, const char *pattern, int scope) {
  GUARD({
    std::regex re(pattern);
    return RunsVector(root, scope, [&re](const std::string &s) { return std::regex_match(s, re); });
  }, nullptr)
}
EXPORT void *ResultsApi_GetRunsMatchingNameRegex__SWIG_1(const char *root, const char *pattern) {
  return ResultsApi_GetRunsMatchingNameRegex__SWIG_0(root, pattern, 0);
}

// RunsIterator
static void *NewIterator(const std::string &root, const char *name, int scope) {
  std::string n = name ? name : "";
  GUARD({
    auto it = new Iterator();
    it->runs = FindRuns(root, scope, [n](const std::string &s) { return n.empty() || s == n; });
    return it;
  }, nullptr)
}
EXPORT void *new_RunsIterator__SWIG_0(const char *root, const char *name, int scope) { return NewIterator(root, name, scope); }
EXPORT void *new_RunsIterator__SWIG_1(const char *root, const char *name) { return NewIterator(root, name, 0); }
EXPORT void *new_RunsIterator__SWIG_2(const char *root, int scope) { return NewIterator(root, nullptr, scope); }
EXPORT void *new_RunsIterator__SWIG_3(const char *root) { return NewIterator(root, nullptr, 0); }
EXPORT void delete_RunsIterator(void *p) { delete static_cast<Iterator *>(p); }
EXPORT void *RunsIterator_GetNextRun(void *p) {
  auto it = static_cast<Iterator *>(p);
  if (it->next >= it->runs.size()) return nullptr;
  return new RunPtr(it->runs[it->next++]);
}

// Run
EXPORT void delete_Run(void *p) { delete static_cast<RunPtr *>(p); }
EXPORT char *Run_GetName(void *p) { return dup(Obj<RunData>(p).name); }
EXPORT char *Run_GetDirectory(void *p) { return dup(Obj<RunData>(p).directory); }
EXPORT char *Run_TERMINATION_FILE_EXTENSION_get() { return dup("$TE"); }
EXPORT char *Run_VERIFICATION_FILE_EXTENSION_get() { return dup("$VE"); }
EXPORT char *Run_MESSAGE_FILE_EXTENSION_get() { return dup("$ME"); }
EXPORT char *Run_GetTerminationFilePath(void *p) { return dup(Obj<RunData>(p).FilePath("$TE")); }
EXPORT char *Run_GetTerminationFileContent(void *p) { return dup(ReadText(Obj<RunData>(p).FilePath("$TE"))); }
EXPORT char *Run_GetMessageFileContent(void *p) { return dup(ReadText(Obj<RunData>(p).FilePath("$ME"))); }
EXPORT char *Run_GetVerificationFileContent(void *p) { return dup(ReadText(Obj<RunData>(p).FilePath("$VE"))); }
EXPORT int Run_GetCompletionState(void *p) { return CompletionState(Obj<RunData>(p)); }
EXPORT int Run_HasFinished(void *p) { return CompletionState(Obj<RunData>(p)) >= 1; }
EXPORT int Run_WasSuccessful(void *p) { return CompletionState(Obj<RunData>(p)) == 1; }
EXPORT int Run_WasUnsuccessful(void *p) { return CompletionState(Obj<RunData>(p)) >= 2; }
EXPORT int Run_GetCalculationType(void *p) {
  std::istringstream in(ReadText(Obj<RunData>(p).FilePath("$PJ")));
  std::string key;
  int n;
  while (in >> key)
    if (key == "CALCULATION" && in >> n) return n;
  return -1;
}

EXPORT void *Run_GetGroups(void *p) {
  GUARD({ LoadGroups(Obj<RunData>(p)); return &Obj<RunData>(p).groups; }, nullptr)
}
EXPORT void *Run_GetGroup(void *p, const char *name) {
  GUARD({
    LoadGroups(Obj<RunData>(p));
    for (auto &g : Obj<RunData>(p).groups)
      if (g->name == name) return new GroupPtr(g);
    return nullptr;
  }, nullptr)
}
EXPORT void *Run_GetGroupNames(void *p) {
  GUARD({
    LoadGroups(Obj<RunData>(p));
    auto names = new std::vector<std::string>();
    for (auto &g : Obj<RunData>(p).groups) names->push_back(g->name);
    return names;
  }, nullptr)
}
EXPORT void *Run_GetVariable(void *p, const char *name) {
  GUARD({ VarPtr v = FindVariable(Obj<RunData>(p), name); return v ? new VarPtr(v) : nullptr; }, nullptr)
}

#define TYPED_GETTER(NAME, NDIM, FORMAT, WHAT) \
  EXPORT void *Run_Get##NAME##__SWIG_0(void *p, const char *name) { \
    GUARD({ return Typed(FindVariable(Obj<RunData>(p), name), NDIM, FORMAT, WHAT); }, nullptr) } \
  EXPORT void *Run_Get##NAME##__SWIG_1(void *, void *variable) { \
    GUARD({ return variable ? Typed(*static_cast<VarPtr *>(variable), NDIM, FORMAT, WHAT) : nullptr; }, nullptr) } \
  EXPORT void *NAME##_SWIGSmartPtrUpcast(void *p) { return p ? new VarPtr(*static_cast<VarPtr *>(p)) : nullptr; } \
  EXPORT void delete_##NAME(void *p) { delete static_cast<VarPtr *>(p); }

TYPED_GETTER(Variable1D_Float32, 2, "R*4", "1D Float32")
TYPED_GETTER(Variable1D_Float64, 2, "R*8", "1D Float64")
TYPED_GETTER(Variable1D_Int32, 2, "I*4", "1D Int32")
TYPED_GETTER(Variable2D_Float32, 3, "R*4", "2D Float32")
TYPED_GETTER(Variable2D_Float64, 3, "R*8", "2D Float64")
TYPED_GETTER(Variable2D_Int32, 3, "I*4", "2D Int32")

// Group
EXPORT void delete_Group(void *p) { delete static_cast<GroupPtr *>(p); }
EXPORT double Group_TimeDomainSimulationLength_get(void *p) { return Obj<GroupData>(p).Length(); }
EXPORT unsigned Group_DataPointCount_get(void *p) { return (unsigned)Obj<GroupData>(p).npoints; }

// Variable
EXPORT void delete_Variable(void *p) { delete static_cast<VarPtr *>(p); }
EXPORT char *Variable_GetName(void *p) { VarData &v = Obj<VarData>(p); return dup(v.group->variables[v.index]); }
EXPORT double Variable_GetTimeDomainSimulationLength(void *p) { return Obj<VarData>(p).group->Length(); }
EXPORT unsigned Variable_GetDataPointCount(void *p) { return (unsigned)Obj<VarData>(p).group->npoints; }

#define VARIABLE1D(NAME, T) \
  EXPORT void *NAME##_GetData(void *p) { GUARD({ return Copy<T>(Series(Obj<VarData>(p), 0)); }, nullptr) } \
  EXPORT double NAME##_GetMean(void *p) { GUARD({ return Mean(Series(Obj<VarData>(p), 0)); }, 0) } \
  EXPORT T NAME##_GetMaximum(void *p) { GUARD({ return Max<T>(Series(Obj<VarData>(p), 0)); }, 0) } \
  EXPORT T NAME##_GetMinimum(void *p) { GUARD({ return Min<T>(Series(Obj<VarData>(p), 0)); }, 0) }

VARIABLE1D(Variable1D_Float32, float)
VARIABLE1D(Variable1D_Float64, double)
VARIABLE1D(Variable1D_Int32, int)

#define VARIABLE2D_AT(NAME, T, SUFFIX, ARG) \
  EXPORT void *NAME##_GetDataAt##SUFFIX(void *p, ARG a) { \
    GUARD({ VarData &v = Obj<VarData>(p); return Copy<T>(Series(v, SecondaryIndex(v, a))); }, nullptr) } \
  EXPORT double NAME##_GetMeanAt##SUFFIX(void *p, ARG a) { \
    GUARD({ VarData &v = Obj<VarData>(p); return Mean(Series(v, SecondaryIndex(v, a))); }, 0) } \
  EXPORT T NAME##_GetMaximumAt##SUFFIX(void *p, ARG a) { \
    GUARD({ VarData &v = Obj<VarData>(p); return Max<T>(Series(v, SecondaryIndex(v, a))); }, 0) } \
  EXPORT T NAME##_GetMinimumAt##SUFFIX(void *p, ARG a) { \
    GUARD({ VarData &v = Obj<VarData>(p); return Min<T>(Series(v, SecondaryIndex(v, a))); }, 0) }

#define VARIABLE2D(NAME, T) \
  VARIABLE2D_AT(NAME, T, Index, unsigned) \
  VARIABLE2D_AT(NAME, T, Value__SWIG_0, double) \
  VARIABLE2D_AT(NAME, T, Value__SWIG_1, const char *) \
  EXPORT void *NAME##_GetIndependentVariable__SWIG_1(void *p, int id) { GUARD({ return AxisValues(Obj<VarData>(p), id); }, nullptr) }

VARIABLE2D(Variable2D_Float32, float)
VARIABLE2D(Variable2D_Float64, double)
VARIABLE2D(Variable2D_Int32, int)

// IndependentVariable
EXPORT void delete_IndependentVariable(void *p) { delete static_cast<std::vector<double> *>(p); }
EXPORT void *IndependentVariable_GetValuesAsNumber(void *p) { return new std::vector<double>(*static_cast<std::vector<double> *>(p)); }

// Containers
#define VECTOR(NAME, T, RET, CONVERT) \
  EXPORT unsigned NAME##_size(void *p) { return (unsigned)static_cast<std::vector<T> *>(p)->size(); } \
  EXPORT RET NAME##_getitem(void *p, int index) { \
    GUARD({ return CONVERT(ItemAt(*static_cast<std::vector<T> *>(p), index)); }, (RET)0) }

#define SAME(x) (x)
#define NEW_RUN(x) (new RunPtr(x))
#define NEW_GROUP(x) (new GroupPtr(x))

VECTOR(VectorOfDouble, double, double, SAME)
VECTOR(VectorOfFloat, float, float, SAME)
VECTOR(VectorOfInt, int, int, SAME)
VECTOR(VectorOfString, std::string, char *, dup)
VECTOR(VectorOfRun, RunPtr, void *, NEW_RUN)
VECTOR(VectorOfGroup, GroupPtr, void *, NEW_GROUP)

EXPORT void delete_VectorOfDouble(void *p) { delete static_cast<std::vector<double> *>(p); }
EXPORT void delete_VectorOfFloat(void *p) { delete static_cast<std::vector<float> *>(p); }
EXPORT void delete_VectorOfInt(void *p) { delete static_cast<std::vector<int> *>(p); }
EXPORT void delete_VectorOfString(void *p) { delete static_cast<std::vector<std::string> *>(p); }
EXPORT void delete_VectorOfRun(void *p) { delete static_cast<std::vector<RunPtr> *>(p); }
